/*
 * Swaps a UI Graphic's material for a theme's Material field, or restores the default UI material
 * without a theme.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/Themes/UI Material Theme Handler")]
	public class UIMaterialThemeHandler : ThemeHandler
	{
		internal override void OnThemeUpdate(Theme theme)
		{
			if (theme != null)
			{
				// A missing or non-Material field assigns null.
				this.m_graphic.material = this.m_material.GetValue<Material>(theme);
			}
			else
			{
				this.m_graphic.material = Graphic.defaultGraphicMaterial;
			}
		}

		[SerializeField]
		private Graphic m_graphic;

		[SerializeField]
		private ThemeProperty m_material;
	}
}
