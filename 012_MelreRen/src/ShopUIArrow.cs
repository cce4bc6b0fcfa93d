using DG.Tweening;
using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Runs after ShopUIManager so the manager is ready before this arrow reads it.
	/// </summary>
	[ExecuteAfter(new System.Type[] { typeof(ShopUIManager) })]
	public class ShopUIArrow : MonoBehaviour
	{
		[SerializeField]
		private bool m_isPreviousArrow;

		private ShopUIManager m_shopUIManager;

		private Tweener m_lastTween;

		private void Start()
		{
		}

		private void OnPageChanged(int newPage, int oldPage)
		{
		}

		public void ChangePage()
		{
		}

		private void OnNewPage(int newPage)
		{
		}
	}
}
