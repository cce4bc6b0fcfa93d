/*
 * Shows the current level index plus a serialized offset whenever the view is shown. The number
 * appears either with the translated "Level" entry or on its own.
 */
using TMPro;
using UnityEngine;

namespace MelreRen
{
	[RequireComponent(typeof(TranslateTMP))]
	public class LevelText : UIBehaviour
	{
		protected void Awake()
		{
			m_translateTMP = GetComponent<TranslateTMP>();
		}

		public override void OnShow()
		{
			UpdateText();
		}

		private void UpdateText()
		{
			// An offset of 1 turns the zero-based index 0 into 1.
			int level = MelreRenShortcuts.LevelManager.CurrentLevelIndex + m_offset;
			if (m_displayPrefix)
				m_translateTMP.SetTextFast("Level", level);
			else
				m_translateTMP.SetTextComplex(level.ToString());
		}

		private TranslateTMP m_translateTMP;

		[SerializeField]
		[Tooltip("Offset to the true level index")]
		private int m_offset;

		[SerializeField]
		private bool m_displayPrefix;
	}
}
