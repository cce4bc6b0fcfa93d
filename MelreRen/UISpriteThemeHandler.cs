/*
 * Sets an Image's sprite from a theme's Sprite field and clears it when the theme is null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/Themes/UI Sprite Theme Handler")]
	public class UISpriteThemeHandler : ThemeHandler
	{
		internal override void OnThemeUpdate(Theme theme)
		{
			if (theme != null)
			{
				// A missing or non-Sprite field also gives null.
				this.m_image.sprite = this.m_sprite.GetValue<Sprite>(theme);
			}
			else
			{
				this.m_image.sprite = null;
			}
		}

		[SerializeField]
		private Image m_image;

		[SerializeField]
		private ThemeProperty m_sprite;
	}
}
