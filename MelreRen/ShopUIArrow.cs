/*
 * Next or previous page arrow. On Start it subscribes to the manager's page changes and applies
 * the current page. It scales to zero on the page it cannot move past and back to one elsewhere.
 * Taps are ignored while the manager locks controls.
 */
using DG.Tweening;
using UnityEngine;

namespace MelreRen
{
	[ExecuteAfter(new System.Type[] { typeof(ShopUIManager) })]
	public class ShopUIArrow : MonoBehaviour
	{
		[SerializeField]
		private bool m_isPreviousArrow;

		private ShopUIManager m_shopUIManager;

		private Tweener m_lastTween;

		private void Start()
		{
			m_shopUIManager = FindObjectOfType<ShopUIManager>();
			m_shopUIManager.OnPageChanged += OnPageChanged;
			OnNewPage(m_shopUIManager.CurrentPageIndex);
		}

		private void OnPageChanged(int newPage, int oldPage)
		{
			OnNewPage(newPage);
		}

		public void ChangePage()
		{
			if (m_shopUIManager.LockControls)
			{
				return;
			}

			if (m_isPreviousArrow)
			{
				m_shopUIManager.GoToPreviousPage();
			}
			else
			{
				m_shopUIManager.GoToNextPage();
			}
		}

		private void OnNewPage(int newPage)
		{
			// hidden on the first page (previous arrow) or the last one (next arrow)
			var hidden = newPage == (m_isPreviousArrow ? 0 : m_shopUIManager.PageAmount - 1);

			// Killing the running tween first keeps quick page changes from leaving two scale
			// tweens fighting.
			m_lastTween?.Kill();
			m_lastTween = transform.DOScale(hidden ? 0f : 1f, 0.2f);
		}
	}
}
