/*
 * Fills one ranking row's name, position and value texts and its avatar sprite in a single SetVals
 * call.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One line of a ranking list.
/// </summary>
public class RankRow : MonoBehaviour
{
    public Text nameText;
    public Text rankText;
    public Text valueText;
    public Image avatar;

    public void SetVals(string name, string rank, string value, Sprite sprite)
    {
        nameText.text = name;
        rankText.text = rank;
        valueText.text = value;
        avatar.sprite = sprite;
    }
}
