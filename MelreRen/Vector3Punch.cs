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
			if ((double)normalizedTime <= 0.0 || (double)normalizedTime >= 1.0)
			{
				return Vector3.zero;
			}
			float num = Easing.Get(type)(normalizedTime);
			float num2 = 3.1415927f * (this.Vibrato * normalizedTime * 3.1415927f);
			int num3 = 0;
			while ((float)num3 < this.Vibrato * normalizedTime && num3 < (int)this.Vibrato)
			{
				bool flag = num2 >= this.m_durations[num3];
				bool flag2 = !flag;
				float maxLength = this.Elasticity * (flag2 ? 1f : 0f);
				float num4 = flag ? num2 : this.m_durations[num3];
				float num5 = flag ? this.m_durations[num3 + 1] : num2;
				this.m_changeValues[num3 + 1] = Vector3.ClampMagnitude(this.m_changeValues[num3 + 1], maxLength);
				this.m_endValues[num3] = this.m_startValues[num3] + (this.m_changeValues[num3] + (this.m_changeValues[num3 + 1] - this.m_changeValues[num3]) * (num5 - num4) / 3.1415927f) * num;
				num2 -= this.m_durations[num3];
				num3++;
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
