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
				// ADD scales every channel of the punch by the eased time; e.g. blue 0.5 at ease 1
				// gives 0.5 in blue.
				return this.Punch * Easing.Get(type)(normalizedTime);
			case PunchMode.TO:
				return Color.Lerp(Color.clear, this.Punch, Easing.Get(type)(normalizedTime));
			}
			// The vibrato path reads arrays set up by InitPunch and runs at most the truncated
			// Vibrato steps; below 1 there is no step and no offset.
			float num = Easing.Get(type)(normalizedTime);
			float num2 = (float)Math.PI * (this.Vibrato * normalizedTime * (float)Math.PI);
			int num3 = 0;
			while ((float)num3 < this.Vibrato * normalizedTime && num3 < (int)this.Vibrato)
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
			return ((int)this.Vibrato < 1) ? default(Vector4) : this.m_endValues[(int)this.Vibrato - 1];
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
			this.m_durations = new float[(int)this.Vibrato + 1];
			this.m_endValues = new Vector4[(int)this.Vibrato];
			this.m_startValues = new Vector4[(int)this.Vibrato];
			// One extra duration and change value because each step blends between step i and i+1.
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
