/*
 * One shop item cell. Init stores its page, item and index and lets subclasses display the item.
 * RefreshSlot shows the lock icon or the item icon by inventory ownership, and a full-alpha
 * highlight when the item is the equipped skin. OnShow refreshes the slot and, when animation is
 * on, pops it in with a delay that grows with its index. Clicking an owned skin equips it as the
 * outfit and refreshes every slot on the page, so the previous highlight clears.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/UI/Item Shop/Shop UI Item Slot")]
	public class ShopUIItemSlot : MonoBehaviour
	{
		[SerializeField]
		private Image m_backgroundImage;

		[SerializeField]
		private Image m_lockedIcon;

		[SerializeField]
		private GameObject m_itemIconObject;

		[SerializeField]
		private Image m_highlightImage;

		[SerializeField]
		private bool m_animate;

		protected UIShopPage m_page;

		private int m_animationOrder;

		private Tweener m_lastScaleTweener;

		public GItem Item
		{
			get;
			private set;
		}

		public bool UnlockedItem
		{
			get;
			private set;
		}

		public ShopUIItemSlot ShopUIItem => this;

		// The slot's index on its page, as given to Init.
		public int SiblingIndex => m_animationOrder;

		public void Init(UIShopPage page, GItem item, int animationOrder)
		{
			m_page = page;
			Item = item;
			m_animationOrder = animationOrder;

			OnItemSet(item);
		}

		public void OnShow()
		{
			RefreshSlot();

			if (m_animate)
			{
				m_lastScaleTweener?.Kill();
				transform.localScale = Vector3.zero;
				// Staggered pop-in: slot 4 starts after 4 × 0.05 = 0.2 s and overshoots slightly
				// with OutBack.
				m_lastScaleTweener = transform.DOScale(1f, 0.25f).SetDelay(m_animationOrder * 0.05f).SetEase(Ease.OutBack);
			}
		}

		public void RefreshSlot()
		{
			UnlockedItem = MelreRenShortcuts.Inventory.HasItem(Item);

			m_lockedIcon.gameObject.SetActive(!UnlockedItem);
			m_itemIconObject.SetActive(UnlockedItem);

			var highlight = m_highlightImage.color;
			// Only alpha changes, so the image keeps its authored RGB.
			highlight.a = SkinManager.Instance.SkinSystemSaveData.PlayerSkins.HasSkinEquipped(Item) ? 1f : 0f;
			m_highlightImage.color = highlight;
		}

		public void OnClick()
		{
			// Locked items and items that are not skins do nothing on click.
			if (UnlockedItem && Item is SkinItem skin)
			{
				SkinManager.Instance.SkinSystemSaveData.PlayerSkins.EquipSkin(SkinCategory.Outfit, skin);

				foreach (var itemSlot in m_page.GetItemSlots())
				{
					itemSlot.RefreshSlot();
				}
			}
		}

		public void Flash(Action highlightComplete)
		{
			// a flash still running ends first, so its fade is back to rest
			DOTween.Kill(m_highlightImage, true);
			// Two yoyo loops fade up to opaque and back to the starting alpha, 0.2 s in total,
			// then invoke the callback if one was given.
			m_highlightImage.DOFade(1f, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() => highlightComplete?.Invoke());
		}

		public void ShowRandomItemSelectionLight()
		{
			Flash(null);
		}

		/// <summary>
		/// Hook for subclasses to display the item. It is called from Init after Item is set, and
		/// the base version does nothing.
		/// </summary>
		protected virtual void OnItemSet(GItem item)
		{
		}
	}
}
