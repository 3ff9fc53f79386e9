using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The texts printed on a big card.
/// </summary>
public class CardText : MonoBehaviour
{
    [Header("Texts")]
    public Text suitTitle;
    public Text title;
    public Text text;

    public void SetTexts(string suitTitle, string title, string text)
    {
        this.suitTitle.text = suitTitle;
        this.title.text = title;
        this.text.text = text;
    }
}
