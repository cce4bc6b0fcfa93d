using MelreRen;

public partial class CurrencyFXUI
{
    /// <summary>
    /// Adds the coins that have arrived to the wallet.
    /// </summary>
    private void FinallyIncrement(int coins)
    {
        MelreRenShortcuts.Inventory.AddMoney(m_currency, coins);
    }

    private void OnCurrencyChanged(GCurrency currency, float newAmount, float oldAmount)
    {
    }
}
