/*
 * A string-keyed dictionary of PreviewInfo values that can be held as a serialized field.
 */
using System;

namespace MelreRen
{
	[Serializable]
	public class StringPreviewInfoDictionary : SerializableDictionary<string, PreviewInfo>
	{
	}
}
