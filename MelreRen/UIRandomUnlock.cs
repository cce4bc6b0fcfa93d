/*
 * Chooses one locked shop slot at random after a short highlight sequence. The constructor records
 * which slots' items have not been collected; PickRandomItem then lights a random slot ten times,
 * 0.05 s apart through ScheduleCall, and finally removes one random entry from the locked list and
 * hands its item and slot to the callback. Each pick shrinks the list, so CanBeUsed turns false
 * once every slot has been picked.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	public class UIRandomUnlock
	{
		public UIRandomUnlock(ShopUIItemSlot[] shopItemSlots, System.Action<GItem, ShopUIItemSlot> onPickedCallback)
		{
			m_shopItemSlots = shopItemSlots;
			m_onPickedCallback = onPickedCallback;
			BakeLockedIndices();
		}

		/// <summary>
		/// Example: 9 slots with 3 still locked gives 6.
		/// </summary>
		public int GetUnlockedAmount()
		{
			return m_shopItemSlots.Length - m_lockedIndices.Count;
		}

		public bool CanBeUsed()
		{
			return m_lockedIndices.Count != 0;
		}

		public void PickRandomItem()
		{
			if (CanBeUsed())
			{
				m_highlightCount = 0;
				HighlightNext();
			}
		}

		/// <summary>
		/// Every slot's item must share one UniqueId or this throws; an item with no collected
		/// amount or zero counts as locked, and its sibling index is stored as its position in the
		/// slot array.
		/// </summary>
		void BakeLockedIndices()
		{
			m_lockedIndices = new List<int>();

			string id = null;
			foreach (var shopItem in m_shopItemSlots)
			{
				if (id == null)
					id = shopItem.ShopUIItem.Item.UniqueId;

				if (id != shopItem.ShopUIItem.Item.UniqueId)
				{
					throw new System.Exception("MelreRen random item unlocking is only possible for items of the same classification type!");
				}
				
				var collectedAmount = GSaveManager.Instance.GetItemCollectedAmount(shopItem.ShopUIItem.Item);

				if (!(collectedAmount.HasValue && collectedAmount.Value > 0))
					m_lockedIndices.Add(shopItem.ShopUIItem.SiblingIndex);
			}

			// with nothing left to pick, the callback is dropped so no pick is ever reported.
			if (m_lockedIndices.Count == 0)
			{
				m_onPickedCallback = null;
			}
		}
		
		void HighlightNext()
		{
			if (m_highlightCount < HIGHTLIGHT_AMOUNT)
			{
				m_highlightCount += 1;

				var index = Random.Range(0, m_shopItemSlots.Length);
				var oldIndex = index;
				// retries until an item that is locked for the game is hit, but gives up on
				// rolling the first index again, so an unlocked slot can still be lit.
				while (!m_shopItemSlots[index].ShopUIItem.Item.IsLockedForGame)
				{
					index = Random.Range(0, m_shopItemSlots.Length);

					if (oldIndex == index)
					{
						break;
					}
				}

				var shopItemSlot = m_shopItemSlots[index];
				shopItemSlot.ShowRandomItemSelectionLight();
				
				this.ScheduleCall(0.05f, HighlightNext);
			}
			else
			{
				OnHighlightComplete();
			}
		}

		void OnHighlightComplete()
		{
			var index = Random.Range(0, m_lockedIndices.Count);
			var lockedIndex = m_lockedIndices[index];
			m_lockedIndices.RemoveAt(index);

			var shopItemSlot = m_shopItemSlots[lockedIndex];
			
			m_onPickedCallback?.Invoke(shopItemSlot.ShopUIItem.Item, shopItemSlot);
		}

		private const int HIGHTLIGHT_AMOUNT = 10;
		
		private ShopUIItemSlot[] m_shopItemSlots;
		private System.Action<GItem, ShopUIItemSlot> m_onPickedCallback;
		private int m_highlightCount;
		private List<int> m_lockedIndices;
	}
}
