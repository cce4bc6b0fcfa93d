/*
 * Spawns one dot per page from the prefab and lights the current page's dot. On each page change
 * it turns the old dot off and the new one on. A dot click asks the manager to go to that page.
 */
using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Row of dots, one per page, for jumping between shop pages. Runs after ShopUIManager, which
	/// knows the page amount by then.
	/// </summary>
	[AddComponentMenu("MelreRen/UI/Item Shop/Shop UI Dot List"), ExecuteAfter(new System.Type[] { typeof(ShopUIManager) })]
	public class ShopUIDotList : MonoBehaviour
	{
		[SerializeField]
		private ShopUIManager m_shopUIManager;

		[SerializeField]
		private ShopUIPageDot m_pageDotPrefab;

		private ShopUIPageDot[] m_dots;

		[SerializeField]
		private float m_transitionTimeSeconds;

		public ShopUIManager MainManager => m_shopUIManager;

		public float TransitionTimeSeconds => m_transitionTimeSeconds;

		private void Start()
		{
			InstantiateDots();
			m_shopUIManager.OnPageChanged += OnPageChanged;
			// The array is sized by PageAmount, so CurrentPageIndex must lie in 0 to PageAmount-1
			// here.
			m_dots[m_shopUIManager.CurrentPageIndex].SetActive();
		}

		private void InstantiateDots()
		{
			m_dots = new ShopUIPageDot[m_shopUIManager.PageAmount];
			for (var i = 0; i < m_dots.Length; i++)
			{
				m_dots[i] = Instantiate(m_pageDotPrefab, transform);
				m_dots[i].Init(this, i);
			}
		}

		public void OnDotClicked(int pageNumber)
		{
			m_shopUIManager.GoToPage(pageNumber);
		}

		private void OnPageChanged(int newPage, int oldPage)
		{
			// Both the old and new page must be valid dot indices. Only these two dots change
			// state.
			m_dots[oldPage].SetInactive();
			m_dots[newPage].SetActive();
		}
	}
}
