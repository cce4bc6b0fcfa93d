/*
 * Drives one page indicator dot: Init stores the owning list and page index, a click sends that
 * index to the list's manager, and SetActive or SetInactive restart the scale and colour tweens
 * over the list's transition time. Init must run before any other call, since each reads the
 * stored list.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	/// <summary>
	/// Page indicator dot; tweens scale and colour between its active and inactive look.
	/// </summary>
	[AddComponentMenu("MelreRen/UIShopPageDot")]
	public class ShopUIPageDot : MonoBehaviour
	{
		public void Init(ShopUIDotList shopUIDotList, int pageNum)
		{
			m_shopUIDotList = shopUIDotList;
			m_pageNumber = pageNum;
		}
		
		public void OnClick()
		{
			// GoToPage does nothing when this dot's page is already current.
			m_shopUIDotList.MainManager.GoToPage(m_pageNumber);
		}
		
		public void SetActive()
		{
			// Stopping the running tweens first keeps old and new tweens from driving the same
			// scale and colour at once.
			KillActiveTweens();

			m_scaleTweener = transform.DOScale(m_activeScale, m_shopUIDotList.TransitionTimeSeconds);
			m_colorTweener = gameObject.GetComponent<Image>()
				.DOColor(m_activeColor, m_shopUIDotList.TransitionTimeSeconds);
		}

		public void SetInactive()
		{
			KillActiveTweens();
			
			// The inactive scale is fixed at 1, so m_activeScale is relative to the dot's base
			// size.
			m_scaleTweener = transform.DOScale(1f, m_shopUIDotList.TransitionTimeSeconds);
			m_colorTweener = gameObject.GetComponent<Image>()
				.DOColor(m_inactiveColor, m_shopUIDotList.TransitionTimeSeconds);
		}

		/// <summary>
		/// Only running tweens are killed; finished ones keep their references.
		/// </summary>
		void KillActiveTweens()
		{
			if (m_scaleTweener != null && !m_scaleTweener.IsComplete())
			{
				m_scaleTweener.Kill();
				m_scaleTweener = null;
			}

			if (m_colorTweener != null && !m_colorTweener.IsComplete())
			{
				m_colorTweener.Kill();
				m_colorTweener = null;
			}
		}

		[SerializeField]
		private Image m_image;
		
		[SerializeField]
		private Color m_activeColor;
		[SerializeField]
		private Color m_inactiveColor;

		[SerializeField]
		private float m_activeScale;

		private int m_pageNumber;

		private ShopUIDotList m_shopUIDotList;

		private Tweener m_scaleTweener;
		private Tweener m_colorTweener;
	}
}
