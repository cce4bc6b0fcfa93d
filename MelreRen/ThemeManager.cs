/*
 * Single registry that tracks the current theme and the handlers that react to it. Auto handlers
 * live in one list and are told whenever the current theme changes, while manual handlers are
 * grouped per theme in a dictionary. Register and add calls push the relevant theme to the handler
 * immediately, and remove calls push null so it can clear what it set. Instance is created before
 * the first scene loads, so handlers can use it from OnEnable.
 */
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
		/// A fresh manager has no CurrentTheme yet, so the first AllThemes asset found under
		/// Resources becomes the current theme. If none exists, it stays null.
		/// </summary>
		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		private static void RunOnStart()
		{
			ThemeManager manager = new ThemeManager();
			manager.m_autoThemeHandlers = new List<ThemeHandler>();
			manager.m_manualThemeHandlers = new Dictionary<Theme, List<ThemeHandler>>();
			ThemeManager.Instance = manager;
			AllThemes allThemes = manager.CurrentTheme as AllThemes;
			if (allThemes == null || allThemes.Themes.Length == 0)
			{
				AllThemes[] allThemesAssets = Resources.LoadAll<AllThemes>("");
				if (allThemesAssets != null && allThemesAssets.Length >= 1)
				{
					manager.CurrentTheme = allThemesAssets[0];
				}
			}
		}

		/// <summary>
		/// Null or the same theme is ignored, so handlers are not refreshed needlessly.
		/// </summary>
		public void SetNewTheme(Theme theme)
		{
			if (theme != null && theme != this.CurrentTheme)
			{
				this.CurrentTheme = theme;
				// Passing null makes every auto handler receive the new CurrentTheme; manual lists
				// are not visited.
				this.NotifyThemeChange(null);
			}
		}

		public void RegisterAutoThemeHandler(ThemeHandler handler)
		{
			if (handler != null && !this.m_autoThemeHandlers.Contains(handler))
			{
				this.m_autoThemeHandlers.Add(handler);
				handler.OnThemeUpdate(this.CurrentTheme);
			}
		}

		public void UnregisterAutoThemeHandler(ThemeHandler handler)
		{
			if (handler != null)
			{
				this.m_autoThemeHandlers.Remove(handler);
				handler.OnThemeUpdate(null);
			}
		}

		/// <summary>
		/// Does not check for duplicates, so a handler added twice is listed and notified twice.
		/// The theme must not be null, since a null dictionary key throws.
		/// </summary>
		internal void AddManualThemeHandler(Theme theme, ThemeHandler handler)
		{
			if (handler != null)
			{
				List<ThemeHandler> list;
				if (this.m_manualThemeHandlers.TryGetValue(theme, out list))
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
			if (handler != null)
			{
				List<ThemeHandler> list;
				if (this.m_manualThemeHandlers.TryGetValue(theme, out list))
				{
					// If the theme has no list, the handler is neither removed nor cleared.
					list.Remove(handler);
					handler.OnThemeUpdate(null);
				}
			}
		}

		internal void NotifyThemeChange(Theme theme)
		{
			// Unity's bool test skips handlers whose objects were destroyed but never
			// unregistered. Auto handlers receive CurrentTheme when theme is null and null
			// otherwise, and manual handlers of a non-null theme receive that theme.
			for (int i = 0; i < this.m_autoThemeHandlers.Count; i++)
			{
				if (this.m_autoThemeHandlers[i])
				{
					this.m_autoThemeHandlers[i].OnThemeUpdate((theme == null) ? this.CurrentTheme : null);
				}
			}
			if (theme != null && this.m_manualThemeHandlers != null)
			{
				List<ThemeHandler> list;
				if (this.m_manualThemeHandlers.TryGetValue(theme, out list))
				{
					for (int j = 0; j < list.Count; j++)
					{
						if (list[j])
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
