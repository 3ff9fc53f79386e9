// Stand-in for DOTween's tween types and their chainable settings.
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public object target;

        internal bool active = true;
        internal float duration; // speed until the start when speed based
        internal float delay;
        internal int loops = 1; // -1 forever
        internal LoopType loopType;
        internal Ease ease;
        internal bool speedBased;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        // Set by whoever creates the tween: read the start value, set the value for a progress
        // (1 = end, past 1 for incremental loops), and measure start to end for speed based tweens.
        internal Action begin;
        internal Action<float> apply;
        internal Func<float> distance;

        bool started;
        float delayElapsed;
        float position; // time into the current loop
        int loopIndex;

        internal Tween(float duration)
        {
            this.duration = duration;
        }

        public void Kill(bool complete = false)
        {
            if (!active)
            {
                return;
            }
            if (complete && !TargetDestroyed())
            {
                if (!started)
                {
                    Start();
                }
                Finish();
            }
            active = false;
        }

        internal void Tick(float deltaTime)
        {
            if (TargetDestroyed())
            {
                active = false;
                return;
            }
            if (!started)
            {
                delayElapsed += deltaTime;
                if (delayElapsed < delay)
                {
                    return;
                }
                deltaTime = delayElapsed - delay;
                Start();
            }

            position += deltaTime;
            bool forever = loops < 0;
            int lastLoop = Math.Max(loops, 1) - 1;
            if (duration > 0)
            {
                while (position >= duration && (forever || loopIndex < lastLoop))
                {
                    position -= duration;
                    loopIndex++;
                }
            }
            if (!forever && loopIndex >= lastLoop && position >= duration)
            {
                Finish();
                return;
            }

            float p = duration > 0 ? position / duration : 1f;
            float eased = Easing.Evaluate(ease, loopType == LoopType.Yoyo && loopIndex % 2 == 1 ? 1f - p : p);
            apply(loopType == LoopType.Incremental ? loopIndex + eased : eased);
            onUpdate?.Invoke();
        }

        bool TargetDestroyed()
        {
            return target is UnityEngine.Object obj && obj == null;
        }

        void Start()
        {
            started = true;
            begin();
            if (speedBased)
            {
                duration = duration > 0 ? distance() / duration : 0f;
            }
        }

        // Sets the value the last loop ends on, then fires the callbacks once.
        void Finish()
        {
            if (loops > 0)
            {
                loopIndex = loops - 1;
            }
            if (loopType == LoopType.Yoyo)
            {
                apply(loopIndex % 2 == 0 ? 1f : 0f);
            }
            else
            {
                apply(loopType == LoopType.Incremental ? loopIndex + 1f : 1f);
            }
            active = false;
            onUpdate?.Invoke();
            onComplete?.Invoke();
        }
    }

    public sealed class Tweener : Tween
    {
        internal Tweener(float duration) : base(duration)
        {
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        /// <summary>
        /// DOTween ignores SetDelay, SetLoops and SetSpeedBased once a tween has started, but here
        /// they take effect even then, and on killed tweens too.
        /// </summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null) t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t != null)
            {
                t.loops = loops;
                t.loopType = loopType;
            }
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null) t.target = target;
            return t;
        }

        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
        {
            if (t != null) t.speedBased = isSpeedBased;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }
    }

    internal static class Easing
    {
        const float C1 = 1.70158f;
        const float C2 = C1 * 1.525f;
        const float C3 = C1 + 1f;

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InSine: return 1f - (float)Math.Cos(p * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(p * Math.PI / 2);
                case Ease.InOutSine: return (float)(1 - Math.Cos(p * Math.PI)) / 2f;
                case Ease.InQuad: return p * p;
                case Ease.InOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
                case Ease.InCubic: return p * p * p;
                case Ease.OutCubic: return 1f - (1f - p) * (1f - p) * (1f - p);
                case Ease.InOutCubic: return p < 0.5f ? 4f * p * p * p : 1f - 4f * (1f - p) * (1f - p) * (1f - p);
                case Ease.InBack: return C3 * p * p * p - C1 * p * p;
                case Ease.OutBack: return 1f + C3 * (p - 1f) * (p - 1f) * (p - 1f) + C1 * (p - 1f) * (p - 1f);
                case Ease.InOutBack:
                    return p < 0.5f
                        ? 2f * p * 2f * p * ((C2 + 1f) * 2f * p - C2) / 2f
                        : ((2f * p - 2f) * (2f * p - 2f) * ((C2 + 1f) * (2f * p - 2f) + C2) + 2f) / 2f;
                default: return 1f - (1f - p) * (1f - p); // OutQuad, also for Unset
            }
        }
    }
}
