using System;
using MelreRen;

// MelreRen.Easing in the (time, duration) form. Global, so it wins over DOTween's EaseFunction
// in files that import both namespaces.
public static class EaseFunction
{
	public static Func<float, float, float> GetEasingFunction(EasingType type)
	{
		Func<float, float> ease = Easing.Get(type);
		return (time, duration) => ease(time / duration);
	}
}
