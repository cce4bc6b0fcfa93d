/*
 * Holds the done, current and upcoming slot prefabs used for one level tag.
 */
using System;
using UnityEngine;

namespace MelreRen
{
	[Serializable]
	public class LevelMapTagSettings
	{
		public LevelMapSlot TodoSlotPrefab;

		public LevelMapSlot CurrentSlotPrefab;

		public LevelMapSlot DoneSlotPrefab;
	}
}
