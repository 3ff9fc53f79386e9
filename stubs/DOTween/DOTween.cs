// Stand-in for DOTween's entry point: creates tweens and ticks them from a hidden engine object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    // Unset means the default ease, OutQuad.
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        /// <summary>
        /// DOTween's own enum has more eases (Quart, Quint, Expo, Circ, Elastic) before InBack and
        /// more after InOutBack, so from InBack on these numbers differ from DOTween's.
        /// </summary>
        InBack,
        OutBack,
        InOutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd,
        LocalAxisAdd
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent ticker;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Create(getter, setter, endValue, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => Math.Abs(b - a));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Create(getter, setter, endValue, duration,
                (a, b, t) => (int)Math.Round(a + (b - a) * (double)t), (a, b) => Math.Abs((float)b - a));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Create(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t),
                (a, b) => (float)Math.Sqrt((b.r - a.r) * (b.r - a.r) + (b.g - a.g) * (b.g - a.g)
                    + (b.b - a.b) * (b.b - a.b) + (b.a - a.a) * (b.a - a.a)));
        }

        // Start value is read on the tween's first tick; lerp gets an unclamped progress.
        internal static Tweener Create<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, float> distance)
        {
            T start = default(T);
            Tweener tween = new Tweener(duration);
            tween.begin = () => start = getter();
            tween.apply = t => setter(t == 1f ? endValue : lerp(start, endValue, t));
            tween.distance = () => distance(start, endValue);
            return Add(tween);
        }

        internal static Tweener Add(Tweener tween)
        {
            if (ticker == null)
            {
                // A destroyed ticker means the old world is gone, and its tweens with it.
                if (!(ticker is null))
                {
                    tweens.Clear();
                }
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                ticker = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            // Tweens created during this pass get their first tick next frame.
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active)
                {
                    continue;
                }
                try
                {
                    tween.Tick(deltaTime);
                }
                catch (Exception e)
                {
                    // Safe mode: a failing tween is killed and reported, the others go on.
                    tween.active = false;
                    Debug.LogWarning("DOTween: tween killed after an exception: " + e);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }
    }

    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
