using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// The game's controller object; it hands out the shop settings.
	/// </summary>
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
