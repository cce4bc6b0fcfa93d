using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelreRen
{
	public class ThemeManager
	{
		internal static ThemeManager Instance { get; private set; }

		public Theme CurrentTheme { get; private set; }

		/// <summary>
		/// Runs before the first scene loads, so Instance exists before any handler's OnEnable.
		/// </summary>
		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		private static void RunOnStart()
		{
			ThemeManager manager = new ThemeManager();
			manager.m_autoThemeHandlers = new List<ThemeHandler>();
			manager.m_manualThemeHandlers = new Dictionary<Theme, List<ThemeHandler>>();
			ThemeManager.Instance = manager;
			AllThemes allThemes = manager.CurrentTheme as AllThemes;
			bool flag = allThemes == null || allThemes.Themes.Length == 0;
			if (flag)
			{
				// Loads every AllThemes asset found in any Resources folder. The first one becomes
				// current; if there are none, CurrentTheme stays null.
				AllThemes[] array = Resources.LoadAll<AllThemes>("");
				bool flag2 = array != null && array.Length >= 1;
				if (flag2)
				{
					manager.CurrentTheme = array[0];
				}
			}
		}

		public void SetNewTheme(Theme theme)
		{
			// Null and unchanged themes are ignored, so re-enabling handlers does not notify
			// everyone again.
			bool flag = theme == null || theme == this.CurrentTheme;
			if (!flag)
			{
				this.CurrentTheme = theme;
				this.NotifyThemeChange(null);
			}
		}

		public void RegisterAutoThemeHandler(ThemeHandler handler)
		{
			// Duplicates are ignored, and a newly added handler is updated at once.
			bool flag = handler == null || this.m_autoThemeHandlers.Contains(handler);
			if (!flag)
			{
				this.m_autoThemeHandlers.Add(handler);
				handler.OnThemeUpdate(this.CurrentTheme);
			}
		}

		public void UnregisterAutoThemeHandler(ThemeHandler handler)
		{
			bool flag = handler == null;
			if (!flag)
			{
				this.m_autoThemeHandlers.Remove(handler);
				// Passing null sends the handler back to its no-theme state.
				handler.OnThemeUpdate(null);
			}
		}

		internal void AddManualThemeHandler(Theme theme, ThemeHandler handler)
		{
			bool flag = handler == null;
			if (!flag)
			{
				List<ThemeHandler> list;
				// The theme is a dictionary key and must not be null; the callers check for this.
				bool flag2 = this.m_manualThemeHandlers.TryGetValue(theme, out list);
				if (flag2)
				{
					list.Add(handler);
				}
				else
				{
					this.m_manualThemeHandlers.Add(theme, new List<ThemeHandler> { handler });
				}
				handler.OnThemeUpdate(theme);
			}
		}

		internal void RemoveManualThemeHandler(Theme theme, ThemeHandler handler)
		{
			bool flag = handler == null;
			if (!flag)
			{
				List<ThemeHandler> list;
				bool flag2 = this.m_manualThemeHandlers.TryGetValue(theme, out list);
				if (flag2)
				{
					list.Remove(handler);
					handler.OnThemeUpdate(null);
				}
			}
		}

		internal void NotifyThemeChange(Theme theme)
		{
			for (int i = 0; i < this.m_autoThemeHandlers.Count; i++)
			{
				// Unity's bool conversion is false for destroyed handlers, so any left in the list
				// are skipped.
				bool flag = this.m_autoThemeHandlers[i];
				if (flag)
				{
					// With a null argument, auto handlers receive CurrentTheme and the manual
					// lists are left alone.
					this.m_autoThemeHandlers[i].OnThemeUpdate((theme == null) ? this.CurrentTheme : null);
				}
			}
			bool flag2 = theme == null || this.m_manualThemeHandlers == null;
			if (!flag2)
			{
				List<ThemeHandler> list;
				bool flag3 = !this.m_manualThemeHandlers.TryGetValue(theme, out list);
				if (!flag3)
				{
					for (int j = 0; j < list.Count; j++)
					{
						bool flag4 = list[j];
						if (flag4)
						{
							list[j].OnThemeUpdate(theme);
						}
					}
				}
			}
		}

		private List<ThemeHandler> m_autoThemeHandlers;

		private Dictionary<Theme, List<ThemeHandler>> m_manualThemeHandlers;
	}
}
