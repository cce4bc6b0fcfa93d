using System;
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	/// <summary>
	/// Handles the translation animation
	/// </summary>
	[Serializable]
	public class UIAnimationTranslateHandler : UIAnimationHandler
	{
		/// <summary>
		/// The position from which performing the animation
		/// </summary>
		[SerializeField]
		private Vector3Relative m_from;

		/// <summary>
		/// The position to which performing the animation
		/// </summary>
		[SerializeField]
		private Vector3Relative m_to;

		/// <summary>
		/// The original local position of the animation target before the animation
		/// </summary>
		private Vector3 m_originalLocalPosition;

		/// <summary>
		/// Saved once per sequence start; relative endpoints and the restore on stop both use it.
		/// </summary>
		public override void SaveOriginalState(UIAnimation animation)
		{
			RectTransform transform = UIMenuHelper.GetRectTransform(animation.Target);

			m_originalLocalPosition = transform.localPosition;
		}

		public override void RestoreOriginalState(UIAnimation animation)
		{
			RectTransform transform = UIMenuHelper.GetRectTransform(animation.Target);

			transform.localPosition = m_originalLocalPosition;
		}

		public override void Prepare(UIAnimation animation)
		{

		}

		/// <summary>
		/// normalizedTime goes straight to Vector3.Lerp, which clamps it to 0..1.
		/// </summary>
		public override void UpdateAnimation(UIAnimation animation, float normalizedTime)
		{
			RectTransform transform = UIMenuHelper.GetRectTransform(animation.Target);

			Vector3 originalLocalPosition = m_originalLocalPosition;
			// Relative positions are offsets, e.g. original (100,0,0) with relative (0,50,0) gives
			// (100,50,0).
			Vector3 from = m_from.Relative ? originalLocalPosition + m_from.Vector3 : m_from.Vector3;
			Vector3 to = m_to.Relative ? originalLocalPosition + m_to.Vector3 : m_to.Vector3;

			transform.localPosition = Vector3.Lerp(from, to, normalizedTime);
		}

		internal override AnimationTargetProperty GetTargetPropertyId()
		{
			return AnimationTargetProperty.POSITION;
		}

	}
}
