/*
 * Returns the screen's safe area straight from Unity's Screen.safeArea.
 */
using UnityEngine;

namespace MelreRen
{
	public static class Workarounds
	{
		public static Rect GetSafeArea()
		{
			return Screen.safeArea;
		}
	}
}
