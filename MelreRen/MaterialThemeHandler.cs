/*
 * Swaps a Renderer's material for one read from the theme, clearing it for no theme.
 */
using UnityEngine;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/Themes/Material Theme Handler")]
	public class MaterialThemeHandler : ThemeHandler
	{
		internal override void OnThemeUpdate(Theme theme)
		{
			if (theme != null)
			{
				// A missing or non-Material field gives null too.
				this.m_renderer.material = this.m_material.GetValue<Material>(theme);
			}
			else
			{
				this.m_renderer.material = null;
			}
		}

		[SerializeField]
		private Renderer m_renderer;

		[SerializeField]
		private ThemeProperty m_material;
	}
}
