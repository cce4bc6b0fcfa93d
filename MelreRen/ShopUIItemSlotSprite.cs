/*
 * Item slot that shows the item's Icon sprite in its icon image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	public class ShopUIItemSlotSprite : ShopUIItemSlot
	{
		[SerializeField]
		private Image m_iconImage;

		protected override void OnItemSet(GItem item)
		{
			m_iconImage.sprite = item.Icon;
		}
	}
}
