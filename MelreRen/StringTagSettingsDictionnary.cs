/*
 * Maps string keys to LevelMapTagSettings, in a form that can be held as a serialized settings
 * field.
 */
using System;

namespace MelreRen
{
	[Serializable]
	public class StringTagSettingsDictionnary : SerializableDictionary<string, LevelMapTagSettings>
	{
	}
}
