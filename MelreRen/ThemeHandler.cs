/*
 * Base component that ties a theme-driven behaviour to ThemeManager for as long as it is enabled.
 * In auto mode it follows the manager's current theme; otherwise it is listed under one chosen
 * theme. Enabling registers the handler and offers its theme as the new current one, disabling
 * unregisters it, and each registration change calls OnThemeUpdate at once.
 */
using UnityEngine;

namespace MelreRen
{
	public abstract class ThemeHandler : MonoBehaviour
	{
		internal abstract void OnThemeUpdate(Theme theme);

		private void OnEnable()
		{
			if (this.m_useCurrentTheme)
			{
				ThemeManager.Instance.RegisterAutoThemeHandler(this);
			}
			else
			{
				if (this.m_currentTheme != null)
				{
					ThemeManager.Instance.AddManualThemeHandler(this.m_currentTheme, this);
				}
			}
			ThemeManager.Instance.SetNewTheme(this.m_currentTheme);
		}

		private void OnDisable()
		{
			if (this.m_useCurrentTheme)
			{
				ThemeManager.Instance.UnregisterAutoThemeHandler(this);
			}
			else
			{
				if (this.m_currentTheme != null)
				{
					ThemeManager.Instance.RemoveManualThemeHandler(this.m_currentTheme, this);
				}
			}
		}

		/// <summary>
		/// Removes the handler from its old theme's list in either mode. In auto mode the new theme
		/// is only stored, to be offered to the manager on the next OnEnable.
		/// </summary>
		public void SetManualTheme(Theme theme)
		{
			if (this.m_currentTheme != null)
			{
				ThemeManager.Instance.RemoveManualThemeHandler(this.m_currentTheme, this);
			}
			this.m_currentTheme = theme;
			if (!this.m_useCurrentTheme)
			{
				if (theme != null)
				{
					ThemeManager.Instance.AddManualThemeHandler(theme, this);
				}
				ThemeManager.Instance.SetNewTheme(theme);
				this.OnThemeUpdate(theme);
			}
		}

		private Theme m_currentTheme;

		[SerializeField]
		private bool m_useCurrentTheme = false;
	}
}
