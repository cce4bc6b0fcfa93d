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

		/// <summary>
		/// Position used to stagger this slot's animation against other slots.
		/// </summary>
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

		/// <summary>
		/// The slot's index on its page, as given to Init.
		/// </summary>
		public int SiblingIndex => m_animationOrder;

		public void Init(UIShopPage page, GItem item, int animationOrder)
		{
		}

		public void OnShow()
		{
		}

		public void RefreshSlot()
		{
		}

		public void OnClick()
		{
		}

		/// <summary>
		/// The callback runs once the highlight finishes.
		/// </summary>
		public void Flash(Action highlightComplete)
		{
		}

		public void ShowRandomItemSelectionLight()
		{
			Flash(null);
		}

		/// <summary>
		/// Overridden by subclasses to show the item's own visual.
		/// </summary>
		protected virtual void OnItemSet(GItem item)
		{
		}
	}
}
