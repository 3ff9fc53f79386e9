/*
 * Animates a voting countdown: a circle fill drains from 1 to 0 and a text counts timer down to 0,
 * both linearly over 30 seconds. Each StartCountdown kills the previous pair of tweens and
 * restarts from the value timer had on Awake.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VotingTimer : MonoBehaviour
{
    public Image circle;
    public Text text;

    public int timer;

    /// <summary>
    /// Keeps the inspector value of timer from Awake, because the countdown tween drives timer
    /// itself down to 0.
    /// </summary>
    private int startTimer;
    private Tween circleTween, timerTween;

    private void Awake()
    {
        startTimer = timer;
    }

    /// <summary>
    /// VotingScreen calls this each time a vote opens; coming back from the zoom does not.
    /// </summary>
    public void StartCountdown()
    {
        // Both tweens are created together, so a non-null circleTween means timerTween exists too.
        if (circleTween != null)
        {
            circleTween.Kill();
            timerTween.Kill();
        }
        circle.fillAmount = 1;
        timer = startTimer;
        // Duration is fixed at 30 seconds whatever timer starts at, e.g. 60 would drop about two
        // per second.
        circleTween = DOTween.To(() => circle.fillAmount, x => circle.fillAmount = x, 0, 30).SetEase(Ease.Linear);
        timerTween = DOTween.To(() => timer, x => timer = x, 0, 30).OnUpdate(() =>
        {
            text.text = timer.ToString();
        }).SetEase(Ease.Linear);
    }

    private void Update()
    {
    }
}
