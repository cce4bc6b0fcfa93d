/*
 * Settings asset holding a single app store identifier string.
 */
using UnityEngine;

namespace MelreRen
{
	public class RatingSettings : ScriptableObjectSingleton<RatingSettings>
	{
		public string AppStoreId;
	}
}
