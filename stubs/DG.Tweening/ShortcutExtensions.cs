// Stand-in for DOTween's shortcut extensions (Transform, UI Graphic, CanvasGroup) and DOTween.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut wraps a getter, a setter and an interpolation into a TweenerCore that reads
    /// its start value when it first runs. Punch adds a sine that decays over the tween to that
    /// start value, and DOTween.Kill finds live tweens whose target equals the one given.
    /// </summary>
    public static class ShortcutExtensions
    {
        static readonly System.Random shakeRandom = new System.Random();

        static float Lerp(float a, float b, float p) => a + (b - a) * p;

        static Vector3 Lerp(Vector3 a, Vector3 b, float p) => a + (b - a) * p;

        static TweenerCore<Vector3> Punch(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 punch, float duration, int vibrato, float elasticity) =>
            new TweenerCore<Vector3>(t, get, set, punch, duration, (a, b, p) =>
            {
                float s = MathF.Sin(p * vibrato * MathF.PI) * (1 - p);
                return a + b * (s < 0 ? s * elasticity : s);
            });

        public static TweenerCore<Vector3> DOScale(this Transform t, Vector3 endValue, float duration) =>
            new TweenerCore<Vector3>(t, () => t.localScale, v => t.localScale = v, endValue, duration, Lerp);

        public static TweenerCore<Vector3> DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static TweenerCore<Vector3> DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            Punch(t, () => t.localScale, v => t.localScale = v, punch, duration, vibrato, elasticity);

        public static TweenerCore<Vector3> DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            Punch(t, () => t.localPosition, v => t.localPosition = v, punch, duration, vibrato, elasticity);

        public static TweenerCore<Vector3> DOShakePosition(this Transform t, float duration, float strength = 1) =>
            new TweenerCore<Vector3>(t, () => t.localPosition, v => t.localPosition = v, default, duration, (a, b, p) =>
                a + new Vector3((float)shakeRandom.NextDouble() * 2 - 1, (float)shakeRandom.NextDouble() * 2 - 1, 0) * (strength * (1 - p)));

        public static TweenerCore<Color> DOColor(this Graphic g, Color endValue, float duration) =>
            new TweenerCore<Color>(g, () => g.color, v => g.color = v, endValue, duration, (a, b, p) => a + (b - a) * p);

        public static TweenerCore<float> DOFade(this Graphic g, float endValue, float duration) =>
            new TweenerCore<float>(g, () => g.color.a, v => { var c = g.color; c.a = v; g.color = c; }, endValue, duration, Lerp);

        public static TweenerCore<float> DOFade(this CanvasGroup g, float endValue, float duration) =>
            new TweenerCore<float>(g, () => g.alpha, v => g.alpha = v, endValue, duration, Lerp);
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();

        public static int Kill(object targetOrId, bool complete = false)
        {
            var found = Tween.live.FindAll(t => Equals(t.target, targetOrId));
            foreach (var t in found) t.Kill(complete);
            return found.Count;
        }
    }
}
