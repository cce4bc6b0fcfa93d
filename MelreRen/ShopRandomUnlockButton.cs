/*
 * Lets the player spend currency on a random item from the current shop page, with a price that
 * rises with each unlock on that page. Awake subscribes to the manager's page changes, and
 * RefreshButton rebuilds the picker, cost label and visibility for each new page. A click either
 * starts a pick, with shop controls locked, or shakes the button when unaffordable; OnItemPicked
 * charges, grants the item, and unlocks after the slot flash.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	/// <summary>
	/// Button that spends currency to unlock a random item on the current page.
	/// </summary>
	[AddComponentMenu("MelreRen/UI/Item Shop/Shop Random Unlock Button")]
	public class ShopRandomUnlockButton : MonoBehaviour
	{
		[SerializeField]
		private TMP_Text m_costText;

		[SerializeField]
		private Image m_currencyIcon;

		/// <summary>
		/// Format string for the cost label, with the cost inserted into it.
		/// </summary>
		private string m_textFormat;

		private int m_cost;

		private Tweener m_tweener;

		private ShopUIManager m_shopUIManager;

		private UIRandomUnlock m_randomUnlock;

		/// <summary>
		/// Resting position, kept so a tween can return the button here.
		/// </summary>
		private Vector3 m_startPos;

		private void Awake()
		{
			m_shopUIManager = FindObjectOfType<ShopUIManager>();
			m_shopUIManager.OnPageChanged += OnPageChanged;

			m_startPos = transform.localPosition;
			// The label's authored text is the format, so it is read once before RefreshButton
			// overwrites it.
			m_textFormat = m_costText.text;

			RefreshButton(m_shopUIManager.CurrentPageIndex);
		}

		private void OnPageChanged(int newPage, int oldPage)
		{
			RefreshButton(newPage);
		}

		private void RefreshButton(int newPage)
		{
			var shopPage = m_shopUIManager.ShopSettings.ShopPage[newPage];
			// Must precede the cost line, since GetItemUnlockedAmount counts through this new
			// picker.
			m_randomUnlock = new UIRandomUnlock(m_shopUIManager.UIShopPages[newPage].GetItemSlots(), OnItemPicked);

			// E.g. base 100, increment 50, two items unlocked: 100 + 50 * 2 = 200.
			m_cost = (int)shopPage.RandomItemCost.Amount + shopPage.RandomItemPriceIncrement * GetItemUnlockedAmount(newPage);
			m_costText.text = string.Format(m_textFormat, m_cost);

			gameObject.SetActive(m_randomUnlock.CanBeUsed());
		}

		public void OnClick()
		{
			if (m_shopUIManager.LockControls)
			{
				return;
			}

			var currency = m_shopUIManager.ShopSettings.ShopPage[m_shopUIManager.CurrentPageIndex].RandomItemCost.Currency;
			if (MelreRenShortcuts.Inventory.CanAfford(new GCurrencyAmount { Currency = currency, Amount = m_cost }))
			{
				// Clicks that check LockControls are ignored until the flash callback clears it.
				m_shopUIManager.LockControls = true;
				m_randomUnlock.PickRandomItem();
			}
			else
			{
				// Resetting first keeps repeated shakes from drifting off the resting spot.
				m_tweener?.Kill();
				transform.localPosition = m_startPos;
				m_tweener = transform.DOShakePosition(0.3f, 10f);
			}
		}

		private void OnItemPicked(GItem item, ShopUIItemSlot itemSlot)
		{
			var currency = m_shopUIManager.ShopSettings.ShopPage[m_shopUIManager.CurrentPageIndex].RandomItemCost.Currency;
			MelreRenShortcuts.Inventory.RemoveMoney(currency, m_cost);
			MelreRenShortcuts.Inventory.AddItem(item);

			// Refreshing after the flash recomputes the cost with the raised unlocked count.
			itemSlot.Flash(() =>
			{
				itemSlot.RefreshSlot();
				m_shopUIManager.LockControls = false;
				RefreshButton(m_shopUIManager.CurrentPageIndex);
			});
		}

		private int GetItemUnlockedAmount(int page)
		{
			return m_randomUnlock.GetUnlockedAmount();
		}
	}
}
