/*
 * Fades a CanvasGroup's alpha to amount, with the inherited ease and delay.
 */
using DG.Tweening;
using UnityEngine;

public class DOTCanvasGroupAlpha : DOTBase<CanvasGroup, float>
{
    public override void Play()
    {
        tween = target.DOFade(amount, duration);

        ApplySettings();
    }
}
