using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts a circle fill and a number down to zero over 30 seconds at a constant rate.
/// </summary>
public class VotingTimer : MonoBehaviour
{
    public Image circle;
    public Text text;

    public int timer;

    private void Start()
    {
        DOTween.To(() => circle.fillAmount, x => circle.fillAmount = x, 0, 30).SetEase(Ease.Linear);
        // Tweens the int field, so the text drops by whole seconds from its start value.
        DOTween.To(() => timer, x => timer = x, 0, 30).OnUpdate(() =>
        {
            text.text = timer.ToString();
        }).SetEase(Ease.Linear);
    }

    private void Update()
    {
    }
}
