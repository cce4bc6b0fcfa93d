/*
 * Settings asset for the overlay password; null or empty leaves it unlocked.
 */
using UnityEngine;

namespace MelreRen
{
	internal class DebugManagerSettings : ScriptableObjectSingleton<DebugManagerSettings>
	{
		[SerializeField]
		internal string DebugManagerPassword;
	}
}
