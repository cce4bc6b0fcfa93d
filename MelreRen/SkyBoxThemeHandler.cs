/*
 * Sets the global skybox from a theme's Material field, clearing it with no theme.
 */
using UnityEngine;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/Themes/SkyBox Theme Handler")]
	public class SkyBoxThemeHandler : ThemeHandler
	{
		internal override void OnThemeUpdate(Theme theme)
		{
			if (theme != null)
			{
				// A missing or non-Material field gives null.
				RenderSettings.skybox = this.m_material.GetValue<Material>(theme);
			}
			else
			{
				RenderSettings.skybox = null;
			}
		}

		[SerializeField]
		private ThemeProperty m_material;
	}
}
