/*
 * Holds the player's items and currency balances, and the shop flow that spends them. GInventory
 * keeps item stacks keyed by item asset and a wallet of float balances, and raises per-currency
 * and global events on each balance change. GShop checks room and price against
 * MelreRenShortcuts.Inventory, then passes the total to the currency's HandleTransaction. It adds
 * the items only once that callback reports success. ItemSystem loads the save data after the
 * first scene loads, so inventory access through MelreRenShortcuts needs that load to have run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;

namespace MelreRen
{
    [Serializable]
    public class GInventory
    {
        /// <summary>
        /// One stack per item asset; RemoveItem deletes entries whose quantity drops to zero or
        /// below.
        /// </summary>
        [ES3Serializable] private Dictionary<GItem, GItemStack> m_items = new Dictionary<GItem, GItemStack>();
        [ES3Serializable] private Dictionary<GCurrency, float> m_wallet = new Dictionary<GCurrency, float>();
        [NonSerialized] private Dictionary<GCurrency, Action<GCurrency, float, float>> m_onWalletUpdated = new Dictionary<GCurrency, Action<GCurrency, float, float>>();

        [field: NonSerialized] public Action<GCurrency, float, float> OnGlobalWalletUpdated { get; set; }

        [OnDeserialized]
        private void OnLoaded(StreamingContext context)
        {
            // The listener map is not serialized, so a loaded inventory starts with a fresh empty
            // map and earlier registrations don't carry over.
            m_onWalletUpdated = new Dictionary<GCurrency, Action<GCurrency, float, float>>();
        }

        #region Items

        /// <summary>
        /// Returns false when Use reports failure; the stack is reduced only when Use succeeds.
        /// </summary>
        public bool UseItem(GItem item, int quantity = 1)
        {
            // Non-consumable items are never used through here, even when held.
            if (!HasItem(item) || item.Consumable == false)
                return false;

            if (item.Use(quantity))
                return RemoveItem(item, quantity);

            return false;
        }

        /// <summary>
        /// With storeIfExceedMaximumQuantity set, leftover quantity is fed back through AddItem
        /// recursively and the existing stack takes it beyond MaxQuantity.
        /// </summary>
        public EAddItemResult AddItem(GItem item, int quantity = 1, bool storeIfExceedMaximumQuantity = false)
        {
            if (!storeIfExceedMaximumQuantity && !CanStoreItem(item, quantity))
                return EAddItemResult.CANT_STORE;

            // Auto-use items that Use accepts are consumed at once and never stored; if Use
            // returns false they fall through and are stored like any other item.
            if (item.AutoUse && item.Use(quantity))
                return EAddItemResult.VALID;

            GItemStack itemStack;
            if (HasItem(item))
            {
                itemStack = GetItem(item);
                // The existing stack fills up to the cap, or takes everything when asked.
                int storedQuantity = item.MaxQuantity == -1 || storeIfExceedMaximumQuantity ? quantity : Mathf.Min(item.MaxQuantity - itemStack.Quantity, quantity);
                itemStack.Quantity += storedQuantity;
                quantity -= storedQuantity;
            }
            else
            {
                // A new stack starts at the cap at most. Example: cap 5, none held, adding 8 with
                // the flag stores 5 here and leaves 3; the recursive call then finds the stack and
                // raises it to 8.
                int storedQuantity = item.MaxQuantity == -1 ? quantity : Mathf.Min(item.MaxQuantity, quantity);
                itemStack = new GItemStack()
                {
                    Item = item,
                    Quantity = storedQuantity
                };
                m_items[itemStack.Item] = itemStack;
                quantity -= storedQuantity;
            }

            // Leftover can only remain after a new stack was capped; the recursive call takes the
            // existing-stack branch, where the flag stores everything.
            if (storeIfExceedMaximumQuantity && quantity > 0)
                AddItem(item, quantity, true);

            return EAddItemResult.VALID;
        }

        public GItemStack GetItem(GItem item)
        {
            // Indexes the dictionary directly, so an item never stored throws
            // KeyNotFoundException; GetItemQuantity is the variant that returns 0.
            return m_items[item];
        }

        public int GetItemQuantity(GItem item)
        {
            return m_items.TryGetValue(item, out GItemStack itemStack) ? itemStack.Quantity : 0;
        }

        public bool RemoveItem(GItem item, int quantity)
        {
            // Goes through GetItem, so the item must be present. Any result at or below zero
            // deletes the entry, and true is returned in every case.
            GItemStack itemStack = GetItem(item);
            itemStack.Quantity -= quantity;
            if (itemStack.Quantity <= 0)
                m_items.Remove(item);

            return true;
        }

        public bool HasItem(GItem item)
        {
            return m_items.ContainsKey(item) && m_items[item].Quantity > 0;
        }

        public bool CanStoreItem(GItem item, int quantity = 1)
        {
            // True when unlimited, below the cap, or when the quantity still fits. Example: cap 5,
            // holding 5, quantity 5 has no room, so it fails.
            return item.MaxQuantity == -1 ||
                   item.MaxQuantity > GetItemQuantity(item) || HasRoomForItem(item, quantity);
        }

        public bool HasRoomForItem(GItem item, int quantity = 1)
        {
            // -1 means no cap. Example: cap 5, holding 3: a quantity of 2 fits, 3 doesn't.
            if (item.MaxQuantity == -1) return true;
            return quantity <= item.MaxQuantity - GetItemQuantity(item);
        }

        #endregion

        #region Currency

        public void AddMoney(GCurrency currency, float amount)
        {
            // A currency with no entry yet starts from 0, since TryGetValue leaves the out value
            // at its default.
            m_wallet.TryGetValue(currency, out float oldAmount);
            float newAmount = oldAmount + amount;
            // Listeners run before the wallet is written, so GetMoney inside a callback still
            // returns the old balance; the new one arrives as the second argument.
            CallWalletChangeEvent(currency, newAmount, oldAmount);
            m_wallet[currency] = newAmount;
        }

        public void RemoveMoney(GCurrency currency, float amount)
        {
            // No balance check is made here, so the result may be negative; GSoftCurrency checks
            // CanAfford before calling this.
            AddMoney(currency, -amount);
        }

        public float GetMoney(GCurrency currency)
        {
            return m_wallet.TryGetValue(currency, out float amount) ? amount : 0;
        }

        public bool CanAfford(GCurrencyAmount cost)
        {
            // A currency never added to the wallet reads as 0, so a cost of 0 passes.
            return GetMoney(cost.Currency) >= cost.Amount;
        }

        public bool HasCurrency(GCurrency currency)
        {
            // True once any change was recorded for the currency, even if the balance is now 0.
            return m_wallet.ContainsKey(currency);
        }

        public void RegisterOnMoneyChange(GCurrency currency, Action<GCurrency, float, float> callback)
        {
            // The first callback creates the entry; later ones are combined into the same
            // multicast delegate.
            if (!m_onWalletUpdated.ContainsKey(currency))
                m_onWalletUpdated[currency] = callback;
            else
                m_onWalletUpdated[currency] += callback;
        }

        public void UnregisterOnMoneyChange(GCurrency currency, Action<GCurrency, float, float> callback)
        {
            // Unknown currencies are ignored. Removing the last callback can leave null under the
            // key, which CallWalletChangeEvent tolerates with ?.Invoke.
            if (m_onWalletUpdated.ContainsKey(currency))
                m_onWalletUpdated[currency] -= callback;
        }

        private void CallWalletChangeEvent(GCurrency currency, float newAmount, float oldAmount)
        {
            // Per-currency listeners fire first, then the global one, each with (currency,
            // newAmount, oldAmount).
            if (m_onWalletUpdated.ContainsKey(currency))
                m_onWalletUpdated[currency]?.Invoke(currency, newAmount, oldAmount);
            OnGlobalWalletUpdated?.Invoke(currency, newAmount, oldAmount);
        }

        public enum EAddItemResult
        {
            VALID,
            CANT_STORE,
            INVALID_ITEM
        }

        #endregion
    }

    public abstract class GItem : ScriptableObject
    {
        [Header("Item Settings")] public string Name;
        public Sprite Icon;
        /// <summary>
        /// One entry per currency this item is valued in; currencies not listed read as a worth of
        /// 0.
        /// </summary>
        public GCurrencyAmount[] Worth;

        [Tooltip("Maximum item of this quantity that the player can have (-1 for unlimited)")]
        public int MaxQuantity = -1;

        [Tooltip("If this item should count toward cap and inventory when transferred")]
        public bool Consumable;

        [Tooltip(
            "If this item should be used immediately on close or if it should be put into inventory (if enough space)")]
        public bool AutoUse;

        [Tooltip("The rarity of the item")] public GItemRarity ItemRarity;
        [Tooltip("The preview object shown in any UI")] public UI3DImagePreviewObject PreviewObject;

        // The item's classification: items of one type share it (random unlock needs one per page).
        public string UniqueId => GetType().FullName;

        /// <summary>
        /// True when the inventory holds none of this item, read through the shortcut inventory on
        /// each access.
        /// </summary>
        public bool IsLockedForGame => !MelreRenShortcuts.Inventory.HasItem(this);


        public abstract bool Use(int quantity);

        public GCurrencyAmount GetDefaultWorth()
        {
            return GetWorthForCurrency(GCurrencyList.Instance.MainCurrency);
        }

        public GCurrencyAmount GetWorthForCurrency(GCurrency currency)
        {
            // FirstOrDefault on the struct array yields null Currency and 0 Amount when nothing
            // matches. Example: Worth holds only {Gold, 10}; asking for Gems returns {Gems, 0},
            // which any balance of 0 or more affords.
            GCurrencyAmount worth = Worth.FirstOrDefault(x => x.Currency == currency);
            if (worth.Currency == null && worth.Amount == 0)
                return new GCurrencyAmount() {Currency = currency, Amount = 0};

            return worth;
        }

        public virtual UnityEngine.Object GetPreviewObject()
        {
            return this;
        }
    }

    public class GShop
    {
        public EPurchaseResult CanPurchase(GItem item, int quantity = 1)
        {
            return CanPurchase(item, GCurrencyList.Instance.MainCurrency, quantity);
        }

        /// <summary>
        /// The price checked is the unit worth times the quantity.
        /// </summary>
        public EPurchaseResult CanPurchase(GItem item, GCurrency currency, int quantity = 1)
        {
            // A capped item must fit the whole quantity here. The price is then the unit worth
            // times quantity, e.g. worth 10 and quantity 3 checks 30.
            if (!MelreRenShortcuts.Inventory.HasRoomForItem(item, quantity))
                return EPurchaseResult.CANT_STORE;

            GCurrencyAmount price = item.GetWorthForCurrency(currency);
            price.Amount *= quantity;
            return MelreRenShortcuts.Inventory.CanAfford(price)
                ? EPurchaseResult.VALID
                : EPurchaseResult.CANT_AFFORD;
        }

        public void PurchaseItem(GItem item, Action<EPurchaseResult> onPurchaseResult, int quantity = 1)
        {
            PurchaseItem(item, GCurrencyList.Instance.MainCurrency, onPurchaseResult, quantity);
        }

        public void PurchaseItem(GItem item, GCurrency currency, Action<EPurchaseResult> onPurchaseResult,
            int quantity = 1)
        {
            EPurchaseResult res = CanPurchase(item, currency, quantity);
            if (res != EPurchaseResult.VALID)
            {
                onPurchaseResult?.Invoke(res);
                return;
            }

            // Nothing is added until the currency reports success; the callback may run later and
            // does not repeat the room or price checks.
            currency.HandleTransaction(result =>
            {
                if (!result)
                {
                    onPurchaseResult?.Invoke(EPurchaseResult.TRANSACTION_FAILED);
                    return;
                }

                // Stored with storeIfExceedMaximumQuantity so the add can't be refused after
                // payment; room was checked before the transaction.
                MelreRenShortcuts.Inventory.AddItem(item, quantity, true);
                onPurchaseResult?.Invoke(EPurchaseResult.VALID);
            }, item.GetWorthForCurrency(currency).Amount * quantity);
        }

        public enum EPurchaseResult
        {
            VALID,
            CANT_AFFORD,
            CANT_STORE,
            TRANSACTION_FAILED
        }
    }

    [CreateAssetMenu(fileName = "Soft Currency", menuName = "MelreRen/Items/SoftCurrency")]
    public class GSoftCurrency : GCurrency
    {
        public override void HandleTransaction(Action<bool> resultCallback, float price)
        {
            // Settles synchronously: compares the balance with price and deducts it only when
            // affordable, then reports the result.
            bool canAfford = MelreRenShortcuts.Inventory.CanAfford(new GCurrencyAmount()
                {Currency = this, Amount = price});
            if (canAfford)
                MelreRenShortcuts.Inventory.RemoveMoney(this, price);
            resultCallback?.Invoke(canAfford);
        }

        public override bool IsIndependent()
        {
            return false;
        }
    }

    public partial class ItemSystem
    {
        /// <summary>
        /// Unset until RunOnStart runs after the first scene load; MelreRenShortcuts.Inventory
        /// reads through it.
        /// </summary>
        public ItemSystemSaveData ItemSaveData { get; private set; }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        private static void RunOnStart()
        {
            Instance.ItemSaveData = ItemSystemSaveData.Load();
        }
    }

    [Serializable]
    public class ItemSystemSaveData
    {
        public GInventory Inventory;

        internal static ItemSystemSaveData Load()
        {
            // With no saved "Inventory" key, starts from an empty inventory.
            if (ES3.KeyExists("Inventory"))
                return ES3.Load<ItemSystemSaveData>("Inventory");

            return new ItemSystemSaveData()
            {
                Inventory = new GInventory()
            };
        }
    }
}
