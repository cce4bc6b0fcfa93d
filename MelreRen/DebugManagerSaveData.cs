/*
 * Holds the persisted debug tags; Load gives LoadOrCreate a default that has an empty tag
 * dictionary.
 */
using System;
using System.Collections.Generic;

namespace MelreRen
{
	[Serializable]
	public class DebugManagerSaveData
	{
		internal static DebugManagerSaveData Load()
		{
			return YSRVSaveSystem.LoadOrCreate("YSRV_DebugManager.sav", new DebugManagerSaveData { DebugManagerTag = new Dictionary<string, object>() });
		}

		public Dictionary<string, object> DebugManagerTag;
	}
}
