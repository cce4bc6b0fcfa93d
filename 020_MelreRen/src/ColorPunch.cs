using System;
using System.Runtime.CompilerServices;
using MoreMountains.NiceVibrations;
using UnityEngine;

namespace MelreRen
{
	[Serializable]
	internal struct ColorPunch
	{
		/// <summary>
		/// Returns an offset, not a final colour; clear outside the open range 0..1 or when Punch
		/// is clear, so the ends of the animation add nothing.
		/// </summary>
		public Color GetValue(float normalizedTime, EasingType type)
		{
			if (this.Punch == Color.clear)
			{
				return Color.clear;
			}
			if ((double)normalizedTime <= 0.0 || (double)normalizedTime >= 1.0)
			{
				return Color.clear;
			}
			switch (this.PunchMode)
			{
			case PunchMode.ADD:
			{
				// ADD mode builds a grey from 1 plus eased blue, then uses that one channel for
				// all four; e.g. blue 0.5 at ease 1 gives 1.5 everywhere.
				Vector4 vector = new Vector4(1f, 1f, 1f, 1f);
				Vector4 vector2 = default(Vector4);
				vector2.w = this.Punch.a * Easing.Get(type)(normalizedTime);
				Vector4 a = vector2;
				vector2.z = this.Punch.b * Easing.Get(type)(normalizedTime);
				Vector4 a2 = vector2;
				vector2.y = this.Punch.g * Easing.Get(type)(normalizedTime);
				Vector4 a3 = vector + (a + a2 + vector2);
				return new Vector4(a3.z, a3.z, a3.z, a3.z);
			}
			case PunchMode.TO:
				return Color.Lerp(Color.clear, this.Punch, Easing.Get(type)(normalizedTime));
			}
			// The vibrato path reads arrays set up by InitPunch; Vibrato must be at least 1 or the
			// final index is -1.
			float num = Easing.Get(type)(normalizedTime);
			float num2 = (float)Math.PI * (this.Vibrato * normalizedTime * (float)Math.PI);
			int num3 = 0;
			while ((float)num3 < this.Vibrato * normalizedTime)
			{
				bool flag = num2 >= this.m_durations[num3];
				bool flag2 = !flag;
				float value = this.Elasticity * (flag2 ? 1f : 0f);
				float num4 = flag ? num2 : this.m_durations[num3];
				float num5 = flag ? this.m_durations[num3 + 1] : num2;
				this.m_changeValues[num3 + 1] = ColorPunch.ClampMagnitude(this.m_changeValues[num3 + 1], value);
				this.m_endValues[num3] = this.m_startValues[num3] + (this.m_changeValues[num3] + (this.m_changeValues[num3 + 1] - this.m_changeValues[num3]) * (num5 - num4) / (float)Math.PI) * num;
				num2 -= this.m_durations[num3];
				num3++;
			}
			// With Vibrato 3 this reads the third of the per-step values.
			return this.m_endValues[(int)this.Vibrato - 1];
		}

		/// <summary>
		/// ADD and a clear punch need no buffers, so none are allocated for them.
		/// </summary>
		public void InitPunch(Color originalValue)
		{
			if (this.PunchMode == PunchMode.ADD)
			{
				return;
			}
			if (this.Punch == Color.clear)
			{
				return;
			}
			this.m_durations = new float[(int)this.Vibrato];
			this.m_endValues = new Vector4[(int)this.Vibrato];
			this.m_startValues = new Vector4[(int)this.Vibrato];
			// One extra change value because each step blends between step i and i+1.
			this.m_changeValues = new Vector4[(int)this.Vibrato + 1];
		}

		/// <summary>
		/// Clamps only the RGB length; alpha passes through unchanged.
		/// </summary>
		private static Vector4 ClampMagnitude(Vector4 vector, float maxLength)
		{
			float num = vector.x * vector.x + vector.y * vector.y + vector.z * vector.z;
			if ((double)num > (double)maxLength * (double)maxLength)
			{
				float num2 = (float)Math.Sqrt(num);
				float num3 = vector.x / num2;
				float y = vector.y / num2;
				float z = vector.z / num2;
				vector.x = num3 * maxLength;
				vector.y = y * maxLength;
				vector.z = z * maxLength;
				return vector;
			}
			return vector;
		}

		public Color Punch;

		public PunchMode PunchMode;

		[Range(0f, 1f)]
		public float Elasticity;

		[Min(0f)]
		public float Vibrato;

		private float[] m_durations;

		private Vector4[] m_endValues;

		private Vector4[] m_startValues;

		private Vector4[] m_changeValues;
	}
}
