using System;

namespace MelreRen
{
	public enum EasingType
	{
		Linear,
		Sigmoid
	}

	/// <summary>
	/// Easing curves over normalized time 0..1; Sigmoid is the smoothstep S-curve.
	/// </summary>
	public static class Easing
	{
		public static Func<float, float> Get(EasingType type)
		{
			if (type == EasingType.Sigmoid)
			{
				return t => t * t * (3f - 2f * t);
			}
			return t => t;
		}
	}
}
