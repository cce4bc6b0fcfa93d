/*
 * Draws the map for the block of levels that contains the current one, and rebuilds it both on
 * start and each time the view is shown. Each rebuild destroys the layout's children and creates
 * one slot per level, with spacers between them. The prefab for each slot comes from that level
 * tag's settings, or from the serialized defaults if the tag has none. The rebuild then sets the
 * progress bar and the theme widgets. The current level counts one past the level being played
 * when m_hasLevelPassed is set, so the level just beaten shows as done.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	public class LevelMapUI : UIBehaviour
	{
		protected void Awake()
		{
			m_levelSlots = new List<LevelMapSlot>();
		}

		private void Start()
		{
			RefreshSlots();
		}

		public override void OnShow()
		{
			RefreshSlots();
		}

		private void RefreshSlots()
		{
			foreach (Transform child in m_slotLayout)
				Destroy(child.gameObject);
			m_levelSlots.Clear();
			CreateSlots();
			UpdateProgressBar();
			UpdateThemeWidgets();
		}

		private void CreateSlots()
		{
			int startLevel = GetStartLevel();
			for (int i = 0; i < LevelMapSettings.Instance.LevelCount; i++)
			{
				// Adds a spacer before every slot except the first, so LevelCount slots get
				// LevelCount - 1 spacers.
				if (i > 0)
					Instantiate(m_spacerPrefab, m_slotLayout);
				LevelMapSlot slot = InstantiateCorrectSlot(startLevel + i);
				slot.RefreshSlot(startLevel + i);
				m_levelSlots.Add(slot);
			}
		}

		private LevelMapSlot InstantiateCorrectSlot(int levelIndex)
		{
			int currentLevel = GetCurrentLevel();
			// If the level's tag has no dictionary entry, the three serialized default prefabs are
			// used instead.
			if (!LevelMapSettings.Instance.TagDictionnary.TryGetValue(MelreRenShortcuts.LevelManager.GetLevelForIndex(levelIndex).LevelTag, out LevelMapTagSettings slots))
				slots = new LevelMapTagSettings { TodoSlotPrefab = m_todoSlotPrefab, CurrentSlotPrefab = m_currentSlotPrefab, DoneSlotPrefab = m_doneSlotPrefab };
			return Instantiate(levelIndex < currentLevel ? slots.DoneSlotPrefab : levelIndex == currentLevel ? slots.CurrentSlotPrefab : slots.TodoSlotPrefab, m_slotLayout);
		}

		private void UpdateProgressBar()
		{
			// Fills by step within the block: with LevelCount 5 and current index 7 (block start
			// 5), the fill is (7 - 5) / 4 = 0.5, and it becomes 0.75 once the level has passed.
			m_progressBar.fillAmount = (GetCurrentLevel() - GetStartLevel()) / (LevelMapSettings.Instance.LevelCount - 1f);
		}

		// The next widget goes first: a manual theme also becomes the global one, which must end as
		// the current level's.
		private void UpdateThemeWidgets()
		{
			foreach (ThemeHandler handler in m_nextThemeWidget.GetComponentsInChildren<ThemeHandler>(true))
				handler.SetManualTheme(MelreRenShortcuts.LevelManager.GetLevelForIndex(GetCurrentLevel() + 1).LevelTheme);
			foreach (ThemeHandler handler in m_currentThemeWidget.GetComponentsInChildren<ThemeHandler>(true))
				handler.SetManualTheme(MelreRenShortcuts.LevelManager.GetLevelForIndex(GetCurrentLevel()).LevelTheme);
		}

		// m_hasLevelPassed counts the level just played as done.
		private int GetCurrentLevel()
		{
			return MelreRenShortcuts.LevelManager.CurrentLevelIndex + (m_hasLevelPassed ? 1 : 0);
		}

		private int GetStartLevel()
		{
			int levelCount = LevelMapSettings.Instance.LevelCount;
			// Rounds down to the start of the block using the raw index, not GetCurrentLevel. With
			// LevelCount 5, index 7 gives 7 / 5 * 5 = 5, so the slots cover levels 5 to 9.
			return MelreRenShortcuts.LevelManager.CurrentLevelIndex / levelCount * levelCount;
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

		private List<LevelMapSlot> m_levelSlots;
	}
}
