// Stand-in for DOTween's TweenerCore: the one generic tweener, driving a value through a getter and a setter.
using System;

namespace DG.Tweening.Core
{
    public sealed class TweenerCore<T> : Tweener
    {
        readonly Func<T> get;
        readonly Action<T> set;
        readonly Func<T, T, float, T> valueAt;
        readonly T end;
        T from;

        internal TweenerCore(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> valueAt)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.end = end;
            this.duration = duration;
            this.valueAt = valueAt;
        }

        internal override void Begin() => from = get();

        internal override void Apply(float p, int loop) => set(valueAt(from, end, p));
    }
}
