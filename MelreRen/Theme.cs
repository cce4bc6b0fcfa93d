using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Base of a game's themes: handlers read its public instance fields by name (ThemeProperty).
	/// </summary>
	public class Theme : ScriptableObject
	{
	}

	/// <summary>
	/// The themes a game offers, loaded from Resources by ThemeManager.
	/// </summary>
	public class AllThemes : Theme
	{
		public Theme[] Themes;
	}
}
