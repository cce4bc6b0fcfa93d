using UnityEngine;

namespace MelreRen
{
	// The game's controller object; it hands out the shop settings.
	public class MelreRenController : MonoBehaviour
	{
		public static MelreRenController Instance { get; private set; }

		public ShopSettings ShopSettings;

		private void Awake()
		{
			Instance = this;
		}
	}
}
