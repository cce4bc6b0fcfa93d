/*
 * Shows one currency's amount in a child TMP text, with the currency's text string placed before
 * the number. The last instance to run Awake is exposed statically. Each show refreshes the text
 * and, when the currency's Time is above zero, listens for that currency's changes, which
 * re-render and animate it.
 */
using TMPro;
using UnityEngine;

namespace MelreRen
{
    public class CoinText : UIBehaviour
    {
        [SerializeField] GCurrency m_coinCurrency;

        public static CoinText CurrentCoinText { get; private set; }

        private            AutoTextAnimation m_textAnimator;
        private            bool              m_dirty;

        /// <summary>
        /// Looked up again on every access rather than cached.
        /// </summary>
        private TMP_Text Text => GetComponentInChildren<TMP_Text>();

        protected void Awake()
        {
            CurrentCoinText = this;
        }

        public override void OnShow()
        {
            if (m_coinCurrency.Time > 0)
            {
                // Removing first keeps a single subscription when OnShow runs repeatedly.
                GlobalCurrencies.Instance.OnCurrencyChanged -= OnCurrencyChanged;
                GlobalCurrencies.Instance.OnCurrencyChanged +=
                    OnCurrencyChanged; //Do this in "OnShow" so We can Show/Close coinText without unbinding events
            }

            // Animation is skipped when Coins equals PreCoins; PreCoins is then synced so the next
            // show compares against this one.
            RefreshText((int) MelreRenShortcuts.Inventory.GetMoney(m_coinCurrency),
                        GlobalCurrencies.Instance.Coins == GlobalCurrencies.Instance.PreCoins);

            GlobalCurrencies.Instance.PreCoins = GlobalCurrencies.Instance.Coins;
        }

        private void OnCurrencyChanged(GCurrency currency, float newAmount, float oldAmount)
        {
            if (currency == m_coinCurrency)
            {
                RefreshText((int) newAmount, false);
            }
        }

        private void RefreshText(int amount, bool preventAnimation)
        {
            Text.text = amount.ToString();

            if (preventAnimation == false)
            {
                // The animator is found lazily, on the first refresh that animates.
                if (m_textAnimator == null) m_textAnimator = GetComponentInChildren<AutoTextAnimation>();

                m_textAnimator.PlayAnimation();
            }

            // Must run after the number is written, since it prepends to the current text: amount
            // 120 becomes the currency string followed by "120".
            this.FinalStringFormat();
        }

        // The amount follows the currency's text, as in the coin effect's "+N".
        private void FinalStringFormat()
        {
            Text.text = m_coinCurrency.CurrencyTextString + Text.text;
        }

        private void OnDestroy()
        {
            GlobalCurrencies.Instance.OnCurrencyChanged -= OnCurrencyChanged;
        }
    }
}
