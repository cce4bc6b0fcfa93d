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
			if (normalizedTime <= 0f || normalizedTime >= 1f)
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
			float easedTime = Easing.Get(type)(normalizedTime);
			float timeLeft = (float)Math.PI * (this.Vibrato * normalizedTime * (float)Math.PI);
			int step = 0;
			while (step < this.Vibrato * normalizedTime && step < (int)this.Vibrato)
			{
				bool stepDone = timeLeft >= this.m_durations[step];
				float maxLength = this.Elasticity * (stepDone ? 0f : 1f);
				float spanStart = stepDone ? timeLeft : this.m_durations[step];
				float spanEnd = stepDone ? this.m_durations[step + 1] : timeLeft;
				this.m_changeValues[step + 1] = ColorPunch.ClampMagnitude(this.m_changeValues[step + 1], maxLength);
				this.m_endValues[step] = this.m_startValues[step] + (this.m_changeValues[step] + (this.m_changeValues[step + 1] - this.m_changeValues[step]) * (spanEnd - spanStart) / (float)Math.PI) * easedTime;
				timeLeft -= this.m_durations[step];
				step++;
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
			float sqrMagnitude = vector.x * vector.x + vector.y * vector.y + vector.z * vector.z;
			if ((double)sqrMagnitude > (double)maxLength * (double)maxLength)
			{
				float magnitude = (float)Math.Sqrt(sqrMagnitude);
				float x = vector.x / magnitude;
				float y = vector.y / magnitude;
				float z = vector.z / magnitude;
				vector.x = x * maxLength;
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
