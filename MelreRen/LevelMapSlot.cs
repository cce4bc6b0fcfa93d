/*
 * Represents one numbered slot on the level map, storing its level index and reporting whether
 * that index is the level being played.
 */
using TMPro;
using UnityEngine;

namespace MelreRen
{
	[AddComponentMenu("")]
	public class LevelMapSlot : MonoBehaviour
	{
		internal void RefreshSlot(int levelIndex)
		{
			m_levelIndex = levelIndex;
			// Displays one-based numbers, so index 0 shows as 1.
			m_text.text = (levelIndex + 1).ToString();
			m_text.enabled = !LevelMapSettings.Instance.HideLevelText;
		}

		public bool IsCurrentLevel()
		{
			return m_levelIndex == MelreRenShortcuts.LevelManager.CurrentLevelIndex;
		}

		[SerializeField]
		private TextMeshProUGUI m_text;

		private int m_levelIndex;
	}
}
