using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	[AddComponentMenu("")]
	public class LevelProgressBar : UIBehaviour
	{
		private void Start()
		{
		}

		private void OnLevelLoad(GameLevel args1)
		{
		}

		public override void VisibleUpdate()
		{
		}

		[SerializeField]
		private Image m_progressMask;

		/// <summary>
		/// Smoothing time with m_currentVelocity, so the bar eases toward its target instead of
		/// jumping.
		/// </summary>
		[SerializeField]
		private float m_smoothing;

		/// <summary>
		/// Fill bounds of the bar; progress maps into this range, not the full zero to one.
		/// </summary>
		[SerializeField]
		private float m_minBarProgress;

		[SerializeField]
		private float m_maxBarProgress;

		[SerializeField]
		private RectTransform m_marker;

		/// <summary>
		/// Damping state carried between frames; reset it if the bar should snap.
		/// </summary>
		private float m_currentVelocity;
	}
}
