using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	/// <summary>
	/// Builds the level map from three slot prefabs (done, current, upcoming) with spacers between
	/// them in m_slotLayout.
	/// </summary>
	public class LevelMapUI : UIBehaviour
	{
		protected void Awake()
		{
		}

		private void Start()
		{
		}

		public override void OnShow()
		{
		}

		private void RefreshSlots()
		{
		}

		private void CreateSlots()
		{
		}

		/// <summary>
		/// Picks the done, current or upcoming prefab for levelIndex; the caller owns the returned
		/// instance.
		/// </summary>
		private LevelMapSlot InstantiateCorrectSlot(int levelIndex)
		{
			return default(LevelMapSlot);
		}

		private void UpdateProgressBar()
		{
		}

		private void UpdateThemeWidgets()
		{
		}

		/// <summary>
		/// First level index shown on the map, from which the slots count onward.
		/// </summary>
		private int GetStartLevel()
		{
			return default(int);
		}

		[SerializeField]
		private UIView m_parentView;

		[SerializeField]
		private LevelMapSlot m_todoSlotPrefab;

		[SerializeField]
		private LevelMapSlot m_currentSlotPrefab;

		[SerializeField]
		private LevelMapSlot m_doneSlotPrefab;

		[SerializeField]
		private RectTransform m_spacerPrefab;

		[SerializeField]
		private RectTransform m_slotLayout;

		[SerializeField]
		private Image m_progressBar;

		[SerializeField]
		private Transform m_currentThemeWidget;

		[SerializeField]
		private Transform m_nextThemeWidget;

		[SerializeField]
		private bool m_hasLevelPassed;

		/// <summary>
		/// Slots in display order, filled when the slots are created and reused on refresh.
		/// </summary>
		private List<LevelMapSlot> m_levelSlots;
	}
}
