/*
 * Tints a UI Graphic with a theme's Color field and resets it to white without a theme.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/Themes/UI Graphic Color Theme Handler")]
	public class UIGraphicColorThemeHandler : ThemeHandler
	{
		internal override void OnThemeUpdate(Theme theme)
		{
			if (theme != null)
			{
				// A missing field gives default(Color), all components zero.
				this.m_graphic.color = this.m_color.GetValue<Color>(theme);
			}
			else
			{
				this.m_graphic.color = Color.white;
			}
		}

		[SerializeField]
		private Graphic m_graphic;

		[SerializeField]
		private ThemeProperty m_color;
	}
}
