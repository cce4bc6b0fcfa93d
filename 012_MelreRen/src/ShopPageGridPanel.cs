using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	/// <summary>
	/// Grid-based shop page that lays out item slots for one shop page; sizing of the cells is
	/// bounded by m_maxCellSize.
	/// </summary>
	public class ShopPageGridPanel : UIShopPage
	{
		[SerializeField]
		private GridLayoutGroup m_gridLayout;

		[SerializeField]
		private TranslateTMP m_categoryTitle;

		[SerializeField]
		private int m_maxCellSize;

		private ShopUIItemSlot[] m_itemSlots;

		private ShopPage m_pageShop;

		public override ShopUIItemSlot[] GetItemSlots()
		{
			// Returns null here, so callers must handle a missing slot array.
			return null;
		}

		public override void Init(ShopPage shopPage)
		{
		}

		public override void OnShow()
		{
		}

		private void SetGridSize()
		{
		}
	}
}
