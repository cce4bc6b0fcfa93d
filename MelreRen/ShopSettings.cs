/*
 * Unity asset holding the shop's setup: start page index, ad reward, 3D icon camera prefab, and
 * per page its prefabs, random item pricing and items.
 */
using System;
using UnityEngine;

namespace MelreRen
{
	public class ShopSettings : ScriptableObject
	{
		public int StartPage;
		public GCurrencyAmount AdReward;
		public ShopPage[] ShopPage;
		
		public UI3DCamera Icon3DRendererPrefab;
	}

	[Serializable]
	public class ShopPage
	{
		public string PageName;

		public GCurrencyAmount RandomItemCost;
		public int RandomItemPriceIncrement;

		public UIShopPage PagePrefab;
	
		public GameObject BottomPrefab;

		public ShopUIItemSlot ItemSlotPrefab;
		public GItem[] Items;
	}
}
