using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	public class ShopUIManager : UIBehaviour
	{
		public ShopSettings ShopSettings { get { return m_shopSettings; } }

		public bool IsVisible
		{
			get { return gameObject.activeInHierarchy; }
		}

		public int CurrentPageIndex { get; private set; }

		public int PageAmount { get; private set; }

		public UIShopPage CurrentPage
		{
			get { return UIShopPages[CurrentPageIndex]; }
		}

		public UIShopPage[] UIShopPages { get; private set; }

		public bool LockControls { get; set; }
		
		void Start()
		{
			m_shopSettings = MelreRenController.Instance.ShopSettings;
			// known before the first show, for the dots and arrows that start after this
			PageAmount = m_shopSettings.ShopPage.Length;
		}

		public override void OnShow()
		{
			// built once, on the first show (pages first: the bottom panels' controls read them when
			// they wake); later shows only refresh the pages
			if (UIShopPages == null)
			{
				InstantiateShopPage();

				InstantiateBottomPanel();

				ComputeMaxPageHeight();

				ShowBottomPanel(CurrentPageIndex);
				GoToPage(m_shopSettings.StartPage);
			}

			foreach (var uiShopPage in UIShopPages)
			{
				uiShopPage.OnShow();
			}
		}
		
		void InstantiateBottomPanel()
		{
			foreach (var shopPage in m_shopSettings.ShopPage)
			{
				// pages sharing a bottom prefab share its instance
				if (shopPage.BottomPrefab != null && !m_bottomPrefabInstances.ContainsKey(shopPage.BottomPrefab))
				{
					var bottom = Instantiate(shopPage.BottomPrefab,
						m_bottomPanelContainer);
					bottom.name = shopPage.BottomPrefab.name;
					m_bottomPrefabInstances.Add(shopPage.BottomPrefab, bottom);

					bottom.SetActive(false);
				}
			}
		}

		void InstantiateShopPage()
		{
			UIShopPages = new UIShopPage[m_shopSettings.ShopPage.Length];
			PageAmount = UIShopPages.Length;
			for (var i = 0; i < UIShopPages.Length; i++)
			{
				var shopPage = m_shopSettings.ShopPage[i];
				var uiShopPage = Instantiate(shopPage.PagePrefab,
					m_layoutContainer.transform);
				uiShopPage.name = shopPage.PagePrefab.name;

				uiShopPage.Init(shopPage);

				UIShopPages[i] = uiShopPage;
			}
			
			LayoutRebuilder.ForceRebuildLayoutImmediate(m_layoutContainer.GetComponent<RectTransform>());
		}

		void ComputeMaxPageHeight()
		{
			var reference = GetTopRectReference();

			var maxPageHeight = 0f;
			for (var i = 0; i < UIShopPages.Length; i++)
			{
				var uiShopPage = UIShopPages[i];

				var uiShopPageHeight =
					UIHelpers.GetRectReferenceDistanceFromToParentRect(reference, uiShopPage.GetComponent<RectTransform>())
					+ uiShopPage.GetComponent<RectTransform>().rect.height;

				if (uiShopPageHeight > maxPageHeight)
				{
					maxPageHeight = uiShopPageHeight;
				}
			}

			// set correct y positions to prevent first frame offset
			m_shopPanelTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0f, maxPageHeight);
		}

		public void GoToPage(int pageNumber)
		{
			if (pageNumber != CurrentPageIndex)
			{
				OnPageChanged?.Invoke(pageNumber, CurrentPageIndex);

				HideBottomPanel(CurrentPageIndex);
				CurrentPageIndex = pageNumber;
				
				ShowBottomPanel(CurrentPageIndex);
			}
		}

		public void GoToNextPage()
		{
			GoToPage(Mathf.Min(CurrentPageIndex + 1, PageAmount - 1));
		}

		public void GoToPreviousPage()
		{
			GoToPage(Mathf.Max(CurrentPageIndex - 1, 0));
		}

		void HideBottomPanel(int page)
		{
			var old = GetBottomPanelForPage(page);
			if (old != null)
			{
				old.SetActive(false);
			}
		}

		void ShowBottomPanel(int page)
		{
			var bottom = GetBottomPanelForPage(page);
			
			if (bottom != null)
			{
				bottom.SetActive(true);
			}
		}

		GameObject GetBottomPanelForPage(int page)
		{
			var bottomPrefab = m_shopSettings.ShopPage[page].BottomPrefab;
			if (bottomPrefab == null)
			{
				return null;
			}

			GameObject panel;
			var hasPanel = m_bottomPrefabInstances.TryGetValue(bottomPrefab, out panel);

			if (hasPanel)
			{
				return panel;
			}

			return null;
		}

		void Update()
		{
			// page position
			m_shopPanelTransform.MoveToSideRectTop(m_layoutContainer.GetComponent<RectTransform>(),
				GetTopRectReference());
			

			if (LockControls)
			{
				return;
			}
			
	#if UNITY_EDITOR
			const string scrollingRaw = "Mouse ScrollWheel";
			if (Input.GetAxisRaw(scrollingRaw) > 0f)
			{
				GoToPage(Mathf.Clamp(CurrentPageIndex + 1, 0, UIShopPages.Length - 1));
				return;
			}

			else if (Input.GetAxisRaw(scrollingRaw) < 0f)
			{
				GoToPage(Mathf.Clamp(CurrentPageIndex - 1, 0, UIShopPages.Length - 1));
				return;
			}
	#endif
		}

		// The current page, whose top the shop panel keeps level with its own; null before the pages exist.
		RectTransform GetTopRectReference()
		{
			return UIShopPages == null ? null : CurrentPage.GetComponent<RectTransform>();
		}

		float GetPositionForPage(int pageNumber)
		{
			float targetPageHeight = 0;
			for (var i = 0; i < pageNumber; i++)
			{
				targetPageHeight += UIShopPages[i].GetComponent<RectTransform>().rect.height;
			}

			return targetPageHeight;
		}

		public System.Action<int, int> OnPageChanged;
		
		[SerializeField]
		private ShopSettings m_shopSettings;
		[SerializeField]
		private RectTransform m_shopPanelTransform;
		[SerializeField]
		private RectTransform m_slideArea;
		[SerializeField]
		private VerticalLayoutGroup m_layoutContainer;
		[SerializeField]
		private RectTransform m_bottomPanelContainer;

		private LayoutElement m_pageContainerLayout;
		private float m_screenWidth;

		private Dictionary<GameObject, GameObject> m_bottomPrefabInstances = new Dictionary<GameObject, GameObject>();

		private Tweener m_lastMoveRoutine;

		private Vector2 m_mouseDragStarPos;

		private bool m_isDragging;
		private bool m_horizontalScrollLocked;
	}
}
