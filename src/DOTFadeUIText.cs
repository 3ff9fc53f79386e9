/*
 * On Start, tweens the target Text's color to the given color over duration with the chosen ease,
 * repeating forever with loopType (Yoyo by default) when loop is set.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DOTFadeUIText : MonoBehaviour
{
    public Text target;
    public Color to;
    public float duration;
    public bool loop;
    public Ease easeType;
    public LoopType loopType = LoopType.Yoyo;

    void Start()
    {
        // In DOTween, -1 loops means infinite and 0 plays the tween once.
        int loops = loop ? -1 : 0;

        DOTween.To(
            () => target.color,
            x => target.color = x,
            to, // final value
            duration // time
        )
            .SetLoops(loops, loopType)
            .SetEase(easeType);
    }
}
