// Stand-in for DOTween's Tween, Tweener and Sequence: tweens advance once per frame on StandInEngine.Frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Each tween adds itself to live when built. Advance runs every engine frame: it kills any
    /// tween whose Unity target is destroyed and moves the others on by Time.deltaTime through
    /// Goto. Goto turns elapsed time into a loop index and eased progress and calls Apply; at the
    /// end it fires onComplete once and kills the tween unless it is nested. A Sequence removes its
    /// children from live and drives them from its own Apply. Ease has twelve curves, fewer than
    /// DOTween's.
    /// </summary>
    public enum Ease { Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InBack, OutBack }

    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal static readonly List<Tween> live = new List<Tween>();
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool started, done, killed, nested;
        internal TweenCallback onComplete;

        static Tween()
        {
            StandInEngine.Frame += Advance;
            StandInEngine.Resetting += () =>
            {
                foreach (var t in live) t.killed = true;
                live.Clear();
            };
        }

        internal Tween() => live.Add(this);

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : delay + duration * loops;

        static void Advance()
        {
            foreach (var t in live.ToArray())
            {
                if (t.killed) continue;
                if (t.target is UnityEngine.Object o && o == null) t.Kill();
                else t.Goto(t.elapsed + Time.deltaTime);
            }
        }

        internal void Goto(float time)
        {
            elapsed = time;
            float u = time - delay;
            if (u < 0 || killed) return;
            if (!started) { started = true; Begin(); }
            bool end = loops >= 0 && u >= duration * loops;
            int loop = end ? loops : duration > 0 ? (int)(u / duration) : 0;
            completedLoops = loop;
            int index = end ? Math.Max(loops - 1, 0) : loop;
            float p = end ? 1 : duration > 0 ? u / duration - loop : 1;
            if (loopType == LoopType.Yoyo && index % 2 == 1) p = 1 - p;
            Apply(Eval(ease, p), index);
            if (!end || done) return;
            done = true;
            onComplete?.Invoke();
            if (!nested) Kill();
        }

        internal abstract void Begin();

        internal abstract void Apply(float p, int loop);

        internal virtual void OnKill() { }

        static float Eval(Ease e, float x)
        {
            const float c1 = 1.70158f, c3 = c1 + 1;
            switch (e)
            {
                case Ease.InSine: return 1 - MathF.Cos(x * MathF.PI / 2);
                case Ease.OutSine: return MathF.Sin(x * MathF.PI / 2);
                case Ease.InOutSine: return (1 - MathF.Cos(MathF.PI * x)) / 2;
                case Ease.InQuad: return x * x;
                case Ease.OutQuad: return 1 - (1 - x) * (1 - x);
                case Ease.InOutQuad: return x < 0.5f ? 2 * x * x : 1 - 2 * (1 - x) * (1 - x);
                case Ease.InCubic: return x * x * x;
                case Ease.OutCubic: return 1 - MathF.Pow(1 - x, 3);
                case Ease.InOutCubic: return x < 0.5f ? 4 * x * x * x : 1 - 4 * MathF.Pow(1 - x, 3);
                case Ease.InBack: return c3 * x * x * x - c1 * x * x;
                case Ease.OutBack: return 1 + c3 * MathF.Pow(x - 1, 3) + c1 * (x - 1) * (x - 1);
                default: return x;
            }
        }

        public void Kill(bool complete = false)
        {
            if (complete && !killed && !done && loops >= 0) Goto(FullDuration);
            killed = true;
            live.Remove(this);
            OnKill();
        }

        /// <summary>
        /// A finished tween that is not nested is killed at once but keeps done set, so this still
        /// returns true; DOTween documents IsComplete as returning false once a tween has been
        /// killed.
        /// </summary>
        public bool IsComplete() => done;

        public int CompletedLoops() => completedLoops;
    }

    public abstract class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float end, lastAt;
        int lastLoop = -1;

        internal Sequence() => ease = Ease.Linear;

        public Sequence Insert(float atPosition, Tween t)
        {
            live.Remove(t);
            t.nested = true;
            items.Add((atPosition, t));
            duration = Math.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        public Sequence Append(Tween t)
        {
            lastAt = end;
            end += t.FullDuration;
            return Insert(lastAt, t);
        }

        public Sequence AppendInterval(float interval)
        {
            end += interval;
            duration = Math.Max(duration, end);
            return this;
        }

        internal override void Begin() { }

        internal override void Apply(float p, int loop)
        {
            if (loop != lastLoop)
            {
                if (lastLoop >= 0 && (loopType == LoopType.Restart || lastLoop % 2 == 0))
                    foreach (var item in items) item.tween.Goto(duration - item.at);
                lastLoop = loop;
                foreach (var item in items) item.tween.done = false;
            }
            float time = p * duration;
            foreach (var item in items)
                if (time >= item.at) item.tween.Goto(time - item.at);
        }

        internal override void OnKill()
        {
            foreach (var item in items) item.tween.Kill();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
