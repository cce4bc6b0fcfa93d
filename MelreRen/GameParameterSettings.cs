/*
 * Stores one sheet identifier string in a shared settings object.
 */
using UnityEngine;

namespace MelreRen
{
	public class GameParameterSettings : ScriptableObjectSingleton<GameParameterSettings>
	{
		public string SheetId;
	}
}
