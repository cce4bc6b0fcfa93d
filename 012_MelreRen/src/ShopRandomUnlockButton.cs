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
		}

		private void OnPageChanged(int newPage, int oldPage)
		{
		}

		private void RefreshButton(int newPage)
		{
		}

		public void OnClick()
		{
		}

		private void OnItemPicked(GItem item, ShopUIItemSlot itemSlot)
		{
		}

		/// <summary>
		/// Always returns 0 as written, for any page.
		/// </summary>
		private int GetItemUnlockedAmount(int page)
		{
			return 0;
		}
	}
}
