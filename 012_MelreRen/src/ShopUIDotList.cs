using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Row of dots, one per page, for jumping between shop pages.
	/// </summary>
	[AddComponentMenu("MelreRen/UI/Item Shop/Shop UI Dot List")]
	public class ShopUIDotList : MonoBehaviour
	{
		[SerializeField]
		private ShopUIManager m_shopUIManager;

		[SerializeField]
		private ShopUIPageDot m_pageDotPrefab;

		/// <summary>
		/// One dot per page, indexed by page number.
		/// </summary>
		private ShopUIPageDot[] m_dots;

		[SerializeField]
		private float m_transitionTimeSeconds;

		public ShopUIManager MainManager => m_shopUIManager;

		public float TransitionTimeSeconds => m_transitionTimeSeconds;

		private void Start()
		{
		}

		private void InstantiateDots()
		{
		}

		public void OnDotClicked(int pageNumber)
		{
		}

		private void OnPageChanged(int newPage, int oldPage)
		{
		}
	}
}
