using DG.Tweening;
using TMPro;
using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Button that grants currency after watching an ad.
	/// </summary>
	[AddComponentMenu("MelreRen/UI/Item Shop/Shop UI Ad Button")]
	public class ShopUIAdButton : MonoBehaviour
	{
		[SerializeField]
		private TMP_Text m_costText;

		private ShopUIManager m_shopUIManager;

		private string m_textFormat;

		private Tweener m_tweener;

		/// <summary>
		/// Resting position, kept so a tween can return the button here.
		/// </summary>
		private Vector3 m_startPos;

		private void Awake()
		{
		}

		private void Start()
		{
		}

		public void OnClick()
		{
		}
	}
}
