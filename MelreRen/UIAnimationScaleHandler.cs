using System;
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	/// <summary>
	/// Handles the scale animation
	/// </summary>
	[Serializable]
	public class UIAnimationScaleHandler : UIAnimationHandler
	{
		/// <summary>
		/// The scale from which performing the animation
		/// </summary>
		[SerializeField]
		private Vector3Relative m_from;

		/// <summary>
		/// The scale to which performing the animation
		/// </summary>
		[SerializeField]
		private Vector3Relative m_to;

		/// <summary>
		/// The original local scale of the animation target before the animation
		/// </summary>
		private Vector3 m_originalScale;

		/// <summary>
		/// Must run before UpdateAnimation, since relative endpoints scale this saved value.
		/// </summary>
		public override void SaveOriginalState(UIAnimation animation)
		{
			m_originalScale = UIMenuHelper.GetRectTransform(animation.Target).localScale;
		}

		public override void RestoreOriginalState(UIAnimation animation)
		{
			UIMenuHelper.GetRectTransform(animation.Target).localScale = m_originalScale;
		}

		public override void Prepare(UIAnimation animation)
		{

		}

		/// <summary>
		/// Endpoints are rebuilt each frame from the saved scale, so nothing needs caching in
		/// Prepare.
		/// </summary>
		public override void UpdateAnimation(UIAnimation animation, float normalizedTime)
		{
			RectTransform transform = UIMenuHelper.GetRectTransform(animation.Target);

			// Relative scale multiplies per axis, e.g. original (2,2,1) with relative (1.5,1.5,1)
			// gives (3,3,1).
			Vector3 originalScale = m_originalScale;
			Vector3 from = m_from.Relative ? Vector3.Scale(originalScale, m_from.Vector3) : m_from.Vector3;
			Vector3 to = m_to.Relative ? Vector3.Scale(originalScale, m_to.Vector3) : m_to.Vector3;

			transform.localScale = Vector3.Lerp(from, to, normalizedTime);
		}

		internal override AnimationTargetProperty GetTargetPropertyId()
		{
			return AnimationTargetProperty.SCALE;
		}

	}
}
