/*
 * Base for shop page views, initialised from settings and refreshed when shown.
 */
using UnityEngine;

namespace MelreRen
{
	public abstract class UIShopPage : MonoBehaviour
	{
		public abstract void Init(ShopPage shopPage);
		public abstract void OnShow();

		public abstract ShopUIItemSlot[] GetItemSlots();
	}
}
