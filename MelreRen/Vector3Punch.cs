using System;
using MoreMountains.NiceVibrations;
using UnityEngine;

namespace MelreRen
{
	[Serializable]
	internal struct Vector3Punch
	{
		/// <summary>
		/// Returns an offset; zero at both ends and when Punch is zero, so the target settles back.
		/// </summary>
		public Vector3 GetValue(float normalizedTime, EasingType type)
		{
			if (this.Punch == Vector3.zero)
			{
				return Vector3.zero;
			}
			if (normalizedTime <= 0f || normalizedTime >= 1f)
			{
				return Vector3.zero;
			}
			float easedTime = Easing.Get(type)(normalizedTime);
			float timeLeft = Mathf.PI * (this.Vibrato * normalizedTime * Mathf.PI);
			int step = 0;
			while (step < this.Vibrato * normalizedTime && step < (int)this.Vibrato)
			{
				bool stepDone = timeLeft >= this.m_durations[step];
				float maxLength = this.Elasticity * (stepDone ? 0f : 1f);
				float spanStart = stepDone ? timeLeft : this.m_durations[step];
				float spanEnd = stepDone ? this.m_durations[step + 1] : timeLeft;
				this.m_changeValues[step + 1] = Vector3.ClampMagnitude(this.m_changeValues[step + 1], maxLength);
				this.m_endValues[step] = this.m_startValues[step] + (this.m_changeValues[step] + (this.m_changeValues[step + 1] - this.m_changeValues[step]) * (spanEnd - spanStart) / Mathf.PI) * easedTime;
				timeLeft -= this.m_durations[step];
				step++;
			}
			// The last of the truncated Vibrato steps, as InitPunch sizes the arrays; below 1 there
			// is no step and no offset.
			return ((int)this.Vibrato < 1) ? Vector3.zero : this.m_endValues[(int)this.Vibrato - 1];
		}

		public void InitPunch(Vector3 originalValue)
		{
			if (this.Punch == Vector3.zero)
			{
				return;
			}
			// Buffers are sized by the truncated Vibrato, e.g. 2.7 gives 2 steps; durations and
			// change values have one more, as each step also reads the next.
			this.m_durations = new float[(int)this.Vibrato + 1];
			this.m_endValues = new Vector3[(int)this.Vibrato];
			this.m_startValues = new Vector3[(int)this.Vibrato];
			this.m_changeValues = new Vector3[(int)this.Vibrato + 1];
		}

		public Vector3 Punch;

		[Range(0f, 1f)]
		public float Elasticity;

		[Min(0f)]
		public float Vibrato;

		private float[] m_durations;

		private Vector3[] m_endValues;

		private Vector3[] m_startValues;

		private Vector3[] m_changeValues;
	}
}
