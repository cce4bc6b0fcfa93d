using System;
using System.Collections.Generic;

namespace MelreRen
{
	/// <summary>
	/// A Dictionary that settings assets and components can hold as a serialized field.
	/// </summary>
	[Serializable]
	public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
	{
	}
}
