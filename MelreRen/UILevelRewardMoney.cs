/*
 * Counts a label up from zero to the level's reward in one currency each time the view is shown,
 * after a delay.
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace MelreRen
{
	public class UILevelRewardMoney : UIBehaviour
	{
		protected void Awake()
		{
			m_moneyAmount = GetComponent<TextMeshProUGUI>();
		}

		public override void OnShow()
		{
			RefreshMoneyCount();
		}

		private void RefreshMoneyCount()
		{
			StartCoroutine(CoinRoutine((int)MelreRenShortcuts.LevelManager.GetLevelCurrencyAmount(m_currency)));
		}

		private IEnumerator CoinRoutine(int targetCoin)
		{
			RefreshText(0);
			yield return new WaitForSeconds(m_delayBeforeCount);
			// Adds m_countSpeed per second regardless of frame rate. A target of zero or less
			// skips the loop.
			for (float amount = 0f; amount < targetCoin; amount += m_countSpeed * Time.deltaTime)
			{
				RefreshText((int)amount);
				yield return null;
			}
			// Writes the exact target, because the loop stops at a truncated value below it.
			RefreshText(targetCoin);
		}

		private void RefreshText(int amount)
		{
			m_moneyAmount.text = amount.ToString();
		}

		[SerializeField]
		private GCurrency m_currency;

		[SerializeField]
		private float m_delayBeforeCount;

		[SerializeField]
		private float m_countSpeed;

		private TextMeshProUGUI m_moneyAmount;
	}
}
