/*
 * Animates a fill bar and a marker toward the current level's completion, mapped between the
 * minimum and maximum fill values. On each level load the bar snaps back to the minimum and the
 * damping velocity resets, so the new level starts empty and does not carry over motion.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	[AddComponentMenu("")]
	public class LevelProgressBar : UIBehaviour
	{
		private void Start()
		{
			MelreRenShortcuts.LevelManager.OnLevelLoad.Add(OnLevelLoad);
		}

		private void OnLevelLoad(GameLevel level)
		{
			m_progressMask.fillAmount = m_minBarProgress;
			m_currentVelocity = 0f;
		}

		public override void VisibleUpdate()
		{
			float target = Mathf.Lerp(m_minBarProgress, m_maxBarProgress, MelreRenShortcuts.LevelManager.CurrentLevel.GetCompletionPercent());
			float progress = m_progressMask.fillAmount = Mathf.SmoothDamp(m_progressMask.fillAmount, target, ref m_currentVelocity, m_smoothing);
			// Moves the marker's horizontal anchors to the fill fraction and keeps its vertical
			// anchors.
			m_marker.anchorMin = new Vector2(progress, m_marker.anchorMin.y);
			m_marker.anchorMax = new Vector2(progress, m_marker.anchorMax.y);
		}

		[SerializeField]
		private Image m_progressMask;

		[SerializeField]
		private float m_smoothing;

		[SerializeField]
		private float m_minBarProgress;

		[SerializeField]
		private float m_maxBarProgress;

		[SerializeField]
		private RectTransform m_marker;

		private float m_currentVelocity;
	}
}
