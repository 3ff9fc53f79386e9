using DG.Tweening;
using UnityEngine;

/// <summary>
/// Inspector-configured tween on a target; subclasses create the tween in Play.
/// </summary>
public abstract class DOTBase<TTarget, TValue> : MonoBehaviour
{
    public TTarget target;
    public TValue amount;
    public float duration;

    [Header("Settings")]
    public Ease ease = Ease.Linear;
    public float delay;

    public Tween tween;

    public abstract void Play();

    public void Play(TValue value)
    {
        amount = value;
        Play();
    }

    protected void ApplySettings()
    {
        tween.SetEase(ease).SetDelay(delay);
    }
}
