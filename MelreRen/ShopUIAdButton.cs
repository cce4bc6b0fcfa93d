/*
 * Rewarded-ad button. The label text read in Awake is kept as a format string, and Start fills it
 * with the ad reward amount. A tap registers a one-shot result listener and shows the ad. On
 * success it credits the reward currency and punches the button upward.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/UI/Item Shop/Shop UI Ad Button")]
	public class ShopUIAdButton : MonoBehaviour
	{
		[SerializeField]
		private TMP_Text m_costText;

		private ShopUIManager m_shopUIManager;

		private string m_textFormat;

		private Tweener m_tweener;

		private Vector3 m_startPos;

		private void Awake()
		{
			m_shopUIManager = FindObjectOfType<ShopUIManager>();
			m_startPos = transform.localPosition;
			// The label's authored text serves as the format, and its {0} slot receives the reward
			// amount.
			m_textFormat = m_costText.text;
		}

		private void Start()
		{
			m_costText.text = string.Format(m_textFormat, m_shopUIManager.ShopSettings.AdReward.Amount);
		}

		public void OnClick()
		{
			// listens only for the ad this tap shows
			UnityAction<AdManager.ERewardedAdResult> onResult = null;
			onResult = result =>
			{
				// The listener removes itself first, so each tap's listener handles exactly one
				// result, whether it succeeded or not.
				AdManager.OnRewardedResult.RemoveListener(onResult);
				if (result != AdManager.ERewardedAdResult.Success)
				{
					return;
				}

				var reward = m_shopUIManager.ShopSettings.AdReward;
				MelreRenShortcuts.Inventory.AddMoney(reward.Currency, reward.Amount);

				m_tweener?.Kill();
				// Resetting to the start position before a new punch keeps a tween killed
				// mid-punch from leaving the button displaced.
				transform.localPosition = m_startPos;
				m_tweener = transform.DOPunchPosition(Vector3.up * 10f, 0.3f);
			};

			AdManager.OnRewardedResult.AddListener(onResult);
			if (!AdManager.ShowRewarded())
			{
				// If the ad could not be shown, no result will come, so the listener is dropped at
				// once.
				AdManager.OnRewardedResult.RemoveListener(onResult);
			}
		}
	}
}
