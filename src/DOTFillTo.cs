/*
 * Play tweens the Image's fill amount to amount over duration, then calls ApplySettings on the
 * stored tween.
 */
using DG.Tweening;
using UnityEngine.UI;

public class DOTFillTo : DOTBase<Image, float>
{
    public override void Play()
    {
        tween = target.DOFillAmount(amount, duration);

        ApplySettings();
    }
}
