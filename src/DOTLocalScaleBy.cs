/*
 * Play adds amount to the target's scale as a blendable tween, and Reverse adds -amount, undoing a
 * completed Play.
 */
using DG.Tweening;
using UnityEngine;

public class DOTLocalScaleBy : DOTBase<Transform, Vector3>
{
    public override void Play()
    {
        tween = target.DOBlendableScaleBy(amount, duration);

        ApplySettings();
    }

    public void Reverse()
    {
        tween = target.DOBlendableScaleBy(-amount, duration);

        ApplySettings();
    }
}
