using System;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;

namespace MelreRen
{
    // The wallet as the coin UI sees it: its change event (the inventory's global one), the main
    // currency's balance, and the coin counter with its sound and punch.
    public class GlobalCurrencies
    {
        public static GlobalCurrencies Instance { get; } = new GlobalCurrencies();

        public event Action<GCurrency, float, float> OnCurrencyChanged
        {
            add => MelreRenShortcuts.Inventory.OnGlobalWalletUpdated += value;
            remove => MelreRenShortcuts.Inventory.OnGlobalWalletUpdated -= value;
        }

        public int Coins => (int)MelreRenShortcuts.Inventory.GetMoney(MelreRenShortcuts.MainCurrency);

        // The balance the counter showed last.
        public int PreCoins { get; set; }

        public CoinText Text => CoinText.CurrentCoinText;

        public Tween PlayCurrencySound(GCurrency currency)
        {
            MasterAudio.PlaySound(currency.Sound);
            return Text == null ? null : Text.transform.DOPunchScale(Vector3.one * 0.1f, 0.2f);
        }
    }
}
