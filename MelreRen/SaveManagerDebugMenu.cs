/*
 * Debug page in the Debugging category that lists the save slots, marks the current and active
 * ones, and lets another slot be activated or a new one be created by name. The scroll position
 * and typed name are kept in fields, so they last across IMGUI frames for as long as this page
 * instance does.
 */
using UnityEngine;

namespace MelreRen
{
	public class SaveManagerDebugMenu : global::IDebugMenu
	{
		public string GetUIName()
		{
			return "Save Manager";
		}

		public string[] GetUICategories()
		{
			return new[] { "Debugging" };
		}

		/// <summary>
		/// Lists the slots of the save system, then creates one from the typed name.
		/// </summary>
		public void OnDebugGUI()
		{
			m_scrollPosition = GUILayout.BeginScrollView(m_scrollPosition, false, true);
			foreach (var saveSlot in YSRVSaveSystem.GetSaveSlots())
			{
				// Stops listing after an activation, so the rest of this frame's rows are not
				// drawn against the old active slot.
				if (DrawSaveSlot(saveSlot, YSRVSaveSystem.CurrentSlot, YSRVSaveSystem.ActiveSlot))
					break;
			}
			GUILayout.EndScrollView();

			GUILayout.BeginHorizontal();
			m_newSlotName = GUILayout.TextField(m_newSlotName ?? string.Empty);
			// Button runs before the name check so it is drawn every frame; whitespace-only names
			// create nothing.
			if (GUILayout.Button("Create slot", MelreRenGlobals.DebugButtonStyle) && !string.IsNullOrWhiteSpace(m_newSlotName))
			{
				YSRVSaveSystem.CreateSaveSlot(m_newSlotName);
				m_newSlotName = string.Empty;
			}
			GUILayout.EndHorizontal();
		}

		/// <summary>
		/// Draws one save slot row; true when a slot was activated.
		/// </summary>
		private bool DrawSaveSlot(string saveSlot, string currentSlot, string activeSlot)
		{
			var changed = false;
			GUILayout.BeginHorizontal();
			GUILayout.Label(saveSlot + (saveSlot == currentSlot ? " (current)" : string.Empty) + (saveSlot == activeSlot ? " (active)" : string.Empty));
			if (saveSlot != activeSlot && GUILayout.Button("Activate " + saveSlot, MelreRenGlobals.DebugButtonStyle))
			{
				YSRVSaveSystem.SetActiveSlot(saveSlot);
				changed = true;
			}
			GUILayout.EndHorizontal();
			return changed;
		}

		public bool IsMenuUsable()
		{
			return true;
		}

		private Vector2 m_scrollPosition;

		private string m_newSlotName;
	}
}
