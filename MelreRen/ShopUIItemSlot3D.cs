/*
 * Item slot that shows the item's preview object in a 3D image, passing this slot's preview info
 * key along with it.
 */
using UnityEngine;

namespace MelreRen
{
	public class ShopUIItemSlot3D : ShopUIItemSlot
	{
		[SerializeField]
		private UI3DImage m_ui3DImage;

		[SerializeField]
		private string m_previewInfoKey;

		protected override void OnItemSet(GItem item)
		{
			m_ui3DImage.ChangePreviewObject(item.PreviewObject, m_previewInfoKey);
		}
	}
}
