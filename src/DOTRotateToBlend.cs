/*
 * Play adds amount degrees to the target's local rotation as a blendable tween, so it can combine
 * with other blendable tweens on the same Transform.
 */
using DG.Tweening;
using UnityEngine;

public class DOTRotateToBlend : DOTBase<Transform, Vector3>
{
    public override void Play()
    {
        tween = target.DOBlendableLocalRotateBy(amount, duration, RotateMode.LocalAxisAdd);

        ApplySettings();
    }
}
