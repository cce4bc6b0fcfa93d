using UnityEngine;

namespace MelreRen
{
	public class SaveManagerDebugMenu : global::IDebugMenu
	{
		public string GetUIName()
		{
			return null;
		}

		public string[] GetUICategories()
		{
			return null;
		}

		public void OnDebugGUI()
		{
		}

		/// <summary>
		/// Draws one save slot row.
		/// </summary>
		private bool DrawSaveSlot(string saveSlot, string currentSlot, string activeSlot)
		{
			return default(bool);
		}

		/// <summary>
		/// Whether this page is currently usable.
		/// </summary>
		public bool IsMenuUsable()
		{
			return default(bool);
		}

		private Vector2 m_scrollPosition;

		private string m_newSlotName;
	}
}
