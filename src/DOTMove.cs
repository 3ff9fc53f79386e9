/*
 * Play moves the target to the world position amount over duration, then applies the shared
 * settings.
 */
using DG.Tweening;
using UnityEngine;

public class DOTMove : DOTBase<Transform, Vector3>
{
    public override void Play()
    {
        tween = target.DOMove(amount, duration);

        ApplySettings();
    }
}
