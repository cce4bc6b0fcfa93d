using DG.Tweening;
using MelreRen;

public partial class CurrencyFXUI
{
    // Adds the coins that have arrived to the wallet.
    private void FinallyIncrement(int coins)
    {
        MelreRenShortcuts.Inventory.AddMoney(m_currency, coins);
    }

    // The target icon punches from its original scale when its currency grows.
    private void OnCurrencyChanged(GCurrency currency, float newAmount, float oldAmount)
    {
        if (currency != m_currency || newAmount <= oldAmount) return;
        DOTween.Kill(m_posToReach, true);
        m_posToReach.DOPunchScale(m_originalScale * 0.2f, 0.2f);
    }

    private void OnDestroy()
    {
        GlobalCurrencies.Instance.OnCurrencyChanged -= OnCurrencyChanged;
    }
}
