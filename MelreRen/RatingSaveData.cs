/*
 * Holds whether rating was already asked, loaded from a save file or created fresh.
 */
using System;
using UnityEngine;

namespace MelreRen
{
	[Serializable]
	public class RatingSaveData
	{
		public bool HasAlreadyAsked;

		internal static RatingSaveData Load()
		{
			return YSRVSaveSystem.LoadOrCreate("YSRV_Rating.sav", new RatingSaveData());
		}
	}
}
