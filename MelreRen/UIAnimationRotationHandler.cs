using System;
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	/// <summary>
	/// Handles the rotation animation
	/// </summary>
	[Serializable]
	public class UIAnimationRotationHandler : UIAnimationHandler
	{
		/// <summary>
		/// The euler angle from which performing the animation
		/// </summary>
		[SerializeField]
		private Vector3Relative m_fromEuler;

		/// <summary>
		/// The euler angle to which performing the animation
		/// </summary>
		[SerializeField]
		private Vector3Relative m_toEuler;

		/// <summary>
		/// The original rotation quaternion before the animation
		/// </summary>
		private Quaternion m_fromQuat;

		/// <summary>
		/// The quaternion rotation to play for the animation
		/// </summary>
		private Quaternion m_toQuat;

		/// <summary>
		/// The original local euler of the animation target before the animation
		/// </summary>
		private Vector3 m_originalLocalEuler;

		/// <summary>
		/// Captures the local euler angles so that relative endpoints in Prepare and the restore on
		/// stop share one baseline.
		/// </summary>
		public override void SaveOriginalState(UIAnimation animation)
		{
			m_originalLocalEuler = UIMenuHelper.GetRectTransform(animation.Target).localEulerAngles;
		}

		public override void RestoreOriginalState(UIAnimation animation)
		{
			UIMenuHelper.GetRectTransform(animation.Target).localEulerAngles = m_originalLocalEuler;
		}

		public override void Prepare(UIAnimation animation)
		{
			// Relative angles are added to the saved euler before conversion, e.g. saved (0,0,30)
			// with relative (0,0,90) gives a target of 120 degrees about Z.
			if (m_fromEuler.Relative)
				m_fromQuat = Quaternion.Euler(m_fromEuler.Vector3 + m_originalLocalEuler);
			else
				m_fromQuat = Quaternion.Euler(m_fromEuler.Vector3);

			if (m_toEuler.Relative)
				m_toQuat = Quaternion.Euler(m_toEuler.Vector3 + m_originalLocalEuler);
			else
				m_toQuat = Quaternion.Euler(m_toEuler.Vector3);
		}

		/// <summary>
		/// Interpolates the quaternions, so the rotation follows the shorter arc; a span past 180
		/// degrees turns the other way instead.
		/// </summary>
		public override void UpdateAnimation(UIAnimation animation, float normalizedTime)
		{
			RectTransform transform = UIMenuHelper.GetRectTransform(animation.Target);

			transform.localRotation = Quaternion.Lerp(m_fromQuat, m_toQuat, normalizedTime);
		}

		/// <summary>
		/// Shares the rotation id with any other rotation handler on the same target, so the
		/// manager treats them as clashing.
		/// </summary>
		internal override AnimationTargetProperty GetTargetPropertyId()
		{
			return AnimationTargetProperty.ROTATION;
		}

	}
}
