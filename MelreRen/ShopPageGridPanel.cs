/*
 * Builds one grid page of the shop. Init spawns one slot per page item under the grid layout and
 * then sizes the cells. OnShow passes the show event on to every slot. Init must run before OnShow
 * or GetItemSlots, because the slot array is null until then.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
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
			return m_itemSlots;
		}

		public override void Init(ShopPage shopPage)
		{
			m_pageShop = shopPage;
			m_categoryTitle.SetTextFast(shopPage.PageName);

			m_itemSlots = new ShopUIItemSlot[shopPage.Items.Length];
			for (var i = 0; i < m_itemSlots.Length; i++)
			{
				m_itemSlots[i] = Instantiate(shopPage.ItemSlotPrefab, m_gridLayout.transform);
				m_itemSlots[i].Init(this, shopPage.Items[i], i);
			}

			SetGridSize();
		}

		public override void OnShow()
		{
			foreach (var itemSlot in m_itemSlots)
			{
				itemSlot.OnShow();
			}
		}

		private void SetGridSize()
		{
			// square cells filling the row of constraintCount columns
			var columns = m_gridLayout.constraintCount;
			// Usable width is the rect width minus horizontal padding and the gaps between
			// columns. For example, width 500, padding 20, spacing 10 and 4 columns give 450, so
			// each cell is 112.5 unless m_maxCellSize is smaller.
			var width = ((RectTransform)m_gridLayout.transform).rect.width - m_gridLayout.padding.horizontal
				- m_gridLayout.spacing.x * (columns - 1);
			var size = Mathf.Min(width / columns, m_maxCellSize);
			m_gridLayout.cellSize = new Vector2(size, size);
		}
	}
}
