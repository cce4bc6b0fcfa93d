using UnityEngine;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/Themes/SkyBox Theme Handler")]
	public class SkyBoxThemeHandler : ThemeHandler
	{
		internal override void OnThemeUpdate(Theme theme)
		{
			bool flag = theme != null;
			if (flag)
			{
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
