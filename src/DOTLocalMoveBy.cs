/*
 * Play moves the target's local position by amount, relative to where it is, as a blendable tween.
 */
using DG.Tweening;
using UnityEngine;

public class DOTLocalMoveBy : DOTBase<Transform, Vector3>
{
    public override void Play()
    {
        tween = target.DOBlendableLocalMoveBy(amount, duration);

        ApplySettings();
    }
}
