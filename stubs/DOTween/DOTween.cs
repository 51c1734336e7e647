// Stand-in for DOTween (DG.Tweening): DOTween.Sequence/KillAll, DOVirtual.Float/Int, the shortcut tweens src calls
// (Transform.DOMove/DOScale, RectTransform.DOSizeDelta, Graphic.DOFade) and DOKill, the chained settings (SetEase,
// SetDelay, SetLoops, OnComplete), Play/Pause, and the Ease curves. The tweens run on the frame loop (see Core.cs).
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Imitates DOTween's static calls, shortcut tweens, chained settings, playback and ease
    /// curves, with some signatures narrower than the library's.
    /// </summary>
    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();

        // Kills every tween (used by the stand-in's engine reset).
        public static void KillAll()
        {
            // KillAll here takes no complete flag and returns nothing, unlike DOTween, whose
            // KillAll(bool complete = false) returns how many tweens it killed.
            foreach (Tween t in TweenManager.All()) t.KillNow();
        }
    }

    public static class DOVirtual
    {
        // Calls onVirtualUpdate each frame with a value going from `from` to `to` over `duration` seconds.
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate) =>
            new ValueTweener<float>(from, v => onVirtualUpdate(v), to, duration, (a, b, e) => a + (b - a) * e);

        // Like Float, with the value rounded to whole numbers.
        public static Tweener Int(int from, int to, float duration, TweenCallback<int> onVirtualUpdate) =>
            new ValueTweener<int>(from, v => onVirtualUpdate(v), to, duration,
                (a, b, e) => Mathf.RoundToInt(a + (b - a) * e));
    }

    public static class ShortcutExtensions
    {
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float e) => a + (b - a) * e;

        internal static Tweener Target(Tweener t, object target)
        {
            t.target = target;
            return t;
        }

        // Kills the tweens made on this target (not those nested in a sequence).
        public static void DOKill(this Component target)
        {
            // DOKill here has no complete parameter and returns nothing, unlike DOTween, whose
            // DOKill(bool complete = false) returns the number of tweens killed.
            foreach (Tween t in TweenManager.All())
            {
                if (ReferenceEquals(t.target, target) && t.active && t.parent == null) t.KillNow();
            }
        }

        /// <summary>
        /// DOMove and DOSizeDelta here take no snapping argument, unlike DOTween, whose versions
        /// accept bool snapping = false to round values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Target(new ValueTweener<Vector3>(() => target.position, v => target.position = v, endValue, duration, Lerp),
                target);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Target(new ValueTweener<Vector3>(() => target.localScale, v => target.localScale = v, endValue, duration,
                Lerp), target);

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration) =>
            Target(new ValueTweener<Vector2>(() => target.sizeDelta, v => target.sizeDelta = v, endValue, duration,
                (a, b, e) => a + (b - a) * e), target);

        // Tweens the alpha of the colour.
        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            Target(new ValueTweener<float>(() => target.color.a, v =>
            {
                Color c = target.color;
                c.a = v;
                target.color = c;
            }, endValue, duration, (a, b, e) => a + (b - a) * e), target);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        // Seconds before the tween starts (inside a sequence it shifts the tween's place in the timeline).
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        // -1 loops forever.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active) t.isPlaying = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.isPlaying = false;
            return t;
        }
    }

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
        InQuart,
        OutQuart,
        InOutQuart,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce,
        Flash,
        InFlash,
        OutFlash,
        InOutFlash
    }

    // The ease curves: the fraction of the change reached at fraction t of the time (t in 0..1).
    internal static class EaseCurve
    {
        private const float HalfPi = (float)(Math.PI / 2);
        private const float Pi = (float)Math.PI;
        private const float Back = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - MathF.Cos(t * HalfPi);
                case Ease.OutSine: return MathF.Sin(t * HalfPi);
                case Ease.InOutSine: return (1f - MathF.Cos(Pi * t)) / 2f;
                case Ease.InQuad: return In(t, 2);
                case Ease.OutQuad: return Out(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return t <= 0f ? 0f : MathF.Pow(2f, 10f * t - 10f);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
                case Ease.InOutExpo:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return t < 0.5f ? MathF.Pow(2f, 20f * t - 10f) / 2f : (2f - MathF.Pow(2f, -20f * t + 10f)) / 2f;
                case Ease.InCirc: return 1f - MathF.Sqrt(Math.Max(0f, 1f - t * t));
                case Ease.OutCirc: return MathF.Sqrt(Math.Max(0f, 1f - (t - 1f) * (t - 1f)));
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? (1f - MathF.Sqrt(Math.Max(0f, 1f - 4f * t * t))) / 2f
                        : (MathF.Sqrt(Math.Max(0f, 1f - (2f - 2f * t) * (2f - 2f * t))) + 1f) / 2f;
                case Ease.InElastic: return 1f - OutElastic(1f - t);
                case Ease.OutElastic: return OutElastic(t);
                case Ease.InOutElastic:
                    return t < 0.5f ? (1f - OutElastic(1f - 2f * t)) / 2f : (1f + OutElastic(2f * t - 1f)) / 2f;
                case Ease.InBack: return t * t * ((Back + 1f) * t - Back);
                case Ease.OutBack:
                {
                    float u = t - 1f;
                    return 1f + u * u * ((Back + 1f) * u + Back);
                }
                case Ease.InOutBack:
                {
                    const float s = Back * 1.525f;
                    float u = 2f * t;
                    if (u < 1f) return u * u * ((s + 1f) * u - s) / 2f;
                    u -= 2f;
                    return (u * u * ((s + 1f) * u + s) + 2f) / 2f;
                }
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce:
                    return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
                // Flash eases run as plain linear here, unlike DOTween, where they make the value
                // flash between its start and end values.
                case Ease.Flash:
                case Ease.InFlash:
                case Ease.OutFlash:
                case Ease.InOutFlash:
                    return t;
                default: // Unset: the default ease
                    return Out(t, 2);
            }
        }

        private static float In(float t, int p) => MathF.Pow(t, p);

        private static float Out(float t, int p) => 1f - MathF.Pow(1f - t, p);

        private static float InOut(float t, int p) =>
            t < 0.5f ? MathF.Pow(2f, p - 1) * MathF.Pow(t, p) : 1f - MathF.Pow(2f - 2f * t, p) / 2f;

        private static float OutElastic(float t)
        {
            if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
            const float period = 2f * (float)Math.PI / 3f;
            return MathF.Pow(2f, -10f * t) * MathF.Sin((10f * t - 0.75f) * period) + 1f;
        }

        private static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
