using System.Collections;
using TMPro;
using UnityEngine;

namespace MelreRen
{
	public class UILevelRewardMoney : UIBehaviour
	{
		protected void Awake()
		{
		}

		public override void OnShow()
		{
		}

		private void RefreshMoneyCount()
		{
		}

		/// <summary>
		/// Counts the text up to targetCoin after m_delayBeforeCount, at m_countSpeed.
		/// </summary>
		private IEnumerator CoinRoutine(int targetCoin)
		{
			return null;
		}

		private void RefreshText(int amount)
		{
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
