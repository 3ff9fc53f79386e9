/*
 * Play counts tempVal toward amount over duration and writes each intermediate value into the
 * target Text on every tween update.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DOTIntToText : DOTBase<Text, int>
{
    /// <summary>
    /// This is never reset, so a second Play counts on from where the previous tween left it.
    /// </summary>
    private int tempVal;

    public override void Play()
    {
        tween = DOTween
            .To(
            () => tempVal,
            x => tempVal = x,
            amount, // final value
            duration // time
          )
            .OnUpdate(OnUpdate);
        ApplySettings();
    }

    private void OnUpdate()
    {
        target.text = tempVal.ToString();
    }
}
