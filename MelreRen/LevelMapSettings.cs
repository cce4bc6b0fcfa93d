/*
 * Singleton settings asset for map slot count, number visibility and per-tag slot prefabs.
 */
using UnityEngine;

namespace MelreRen
{
	public class LevelMapSettings : ScriptableObjectSingleton<LevelMapSettings>
	{
		public int LevelCount = 5;

		public bool HideLevelText;

		public StringTagSettingsDictionnary TagDictionnary;
	}
}
