/*
 * Static shortcuts resolving the main currency and the loaded save's inventory.
 */
using MelreRen;

public static partial class MelreRenShortcuts
{
    public static GCurrency MainCurrency => GCurrencyList.Instance.MainCurrency;
    public static GInventory Inventory => ItemSystem.Instance.ItemSaveData.Inventory;
}
