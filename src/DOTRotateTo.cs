/*
 * Play adds amount, in degrees, to the target's local rotation (LocalAxisAdd) over duration, then
 * applies the shared settings.
 */
using DG.Tweening;
using UnityEngine;

public class DOTRotateTo : DOTBase<Transform, Vector3>
{
    public override void Play()
    {
        tween = target.DOLocalRotate(amount, duration, RotateMode.LocalAxisAdd);

        ApplySettings();
    }
}
