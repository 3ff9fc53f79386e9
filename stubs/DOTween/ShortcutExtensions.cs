// Stand-in for DOTween's shortcut tweens on transforms and UI components.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Create(() => target.position, x => target.position = x, endValue, duration,
                LerpVector, (a, b) => Magnitude(b - a)).SetTarget(target);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue, duration).SetTarget(target);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return RotateTo(target, endValue, duration, false);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // FastBeyond360 and WorldAxisAdd fall through to the short-way rotation here, whereas
            // DOTween turns FastBeyond360 through the full angle and adds WorldAxisAdd around
            // world axes.
            if (mode != RotateMode.LocalAxisAdd)
            {
                return RotateTo(target, endValue, duration, true);
            }
            // Adds endValue to the local euler angles the tween starts from.
            Vector3 start = default(Vector3);
            Tweener tween = new Tweener(duration);
            tween.begin = () => start = target.localEulerAngles;
            tween.apply = t => target.localRotation = Quaternion.Euler(start + endValue * t);
            tween.distance = () => Magnitude(endValue);
            return DOTween.Add(tween).SetTarget(target);
        }

        public static Tweener DOBlendableScaleBy(this Transform target, Vector3 byValue, float duration)
        {
            return Blendable(target, byValue, duration, d => target.localScale = target.localScale + d);
        }

        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            return Blendable(target, byValue, duration, d => target.localPosition = target.localPosition + d);
        }

        public static Tweener DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is ignored here, and every mode adds to the local euler angles.
            return Blendable(target, byValue, duration,
                d => target.localRotation = Quaternion.Euler(target.localEulerAngles + d));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, x =>
            {
                Color c = target.color;
                c.a = x;
                target.color = c;
            }, endValue, duration).SetTarget(target);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).SetTarget(target);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.To(() => target.fillAmount, x => target.fillAmount = x, endValue, duration).SetTarget(target);
        }

        // Goes to the given euler angles, each axis the short way round.
        static Tweener RotateTo(Transform target, Vector3 endValue, float duration, bool local)
        {
            Vector3 start = default(Vector3);
            Vector3 end = default(Vector3);
            Tweener tween = new Tweener(duration);
            tween.begin = () =>
            {
                start = local ? target.localEulerAngles : target.eulerAngles;
                end = new Vector3(start.x + ShortAngle(endValue.x - start.x), start.y + ShortAngle(endValue.y - start.y),
                    start.z + ShortAngle(endValue.z - start.z));
            };
            tween.apply = t =>
            {
                Quaternion q = Quaternion.Euler(t == 1f ? endValue : LerpVector(start, end, t));
                if (local)
                {
                    target.localRotation = q;
                }
                else
                {
                    target.rotation = q;
                }
            };
            tween.distance = () => Magnitude(end - start);
            return DOTween.Add(tween).SetTarget(target);
        }

        // Each tick adds only what byValue * progress gained since the last one, so tweens sum.
        static Tweener Blendable(Transform target, Vector3 byValue, float duration, Action<Vector3> add)
        {
            Vector3 applied = default(Vector3);
            Tweener tween = new Tweener(duration);
            tween.begin = () => applied = default(Vector3);
            tween.apply = t =>
            {
                Vector3 now = byValue * t;
                add(now - applied);
                applied = now;
            };
            tween.distance = () => Magnitude(byValue);
            return DOTween.Add(tween).SetTarget(target);
        }

        static Vector3 LerpVector(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        static float Magnitude(Vector3 v)
        {
            return (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
        }

        // Angle difference brought into (-180, 180].
        static float ShortAngle(float difference)
        {
            float d = difference % 360f;
            if (d > 180f) d -= 360f;
            if (d <= -180f) d += 360f;
            return d;
        }
    }
}
