using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Base for themed parts. With m_useCurrentTheme set, the part follows the manager's current
	/// theme; otherwise it follows its own manual theme.
	/// </summary>
	public abstract class ThemeHandler : MonoBehaviour
	{
		internal abstract void OnThemeUpdate(Theme theme);

		private void OnEnable()
		{
			bool flag = this.m_useCurrentTheme;
			if (flag)
			{
				ThemeManager.Instance.RegisterAutoThemeHandler(this);
			}
			else
			{
				bool flag2 = this.m_currentTheme != null;
				if (flag2)
				{
					ThemeManager.Instance.AddManualThemeHandler(this.m_currentTheme, this);
				}
			}
			// SetNewTheme ignores null, so only a handler holding a manual theme makes that theme
			// global.
			ThemeManager.Instance.SetNewTheme(this.m_currentTheme);
		}

		private void OnDisable()
		{
			bool flag = this.m_useCurrentTheme;
			if (flag)
			{
				ThemeManager.Instance.UnregisterAutoThemeHandler(this);
			}
			else
			{
				bool flag2 = this.m_currentTheme != null;
				if (flag2)
				{
					ThemeManager.Instance.RemoveManualThemeHandler(this.m_currentTheme, this);
				}
			}
		}

		public void SetManualTheme(Theme theme)
		{
			// The old registration is removed first so the handler is never listed under its old
			// and new theme at once.
			bool flag = this.m_currentTheme != null;
			if (flag)
			{
				ThemeManager.Instance.RemoveManualThemeHandler(this.m_currentTheme, this);
			}
			this.m_currentTheme = theme;
			bool useCurrentTheme = this.m_useCurrentTheme;
			if (!useCurrentTheme)
			{
				bool flag2 = theme != null;
				if (flag2)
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
