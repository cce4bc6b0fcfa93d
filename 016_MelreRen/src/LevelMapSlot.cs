using TMPro;
using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Hidden from the Add Component menu, so the slot is only added through its prefabs.
	/// </summary>
	[AddComponentMenu("")]
	public class LevelMapSlot : MonoBehaviour
	{
		internal void RefreshSlot(int levelIndex)
		{
		}

		public bool IsCurrentLevel()
		{
			return default(bool);
		}

		[SerializeField]
		private TextMeshProUGUI m_text;

		private int m_levelIndex;
	}
}
