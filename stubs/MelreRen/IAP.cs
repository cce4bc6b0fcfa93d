// Stand-in for the store billing wrapper IAP: answers unpaid; only a test's own call marks a purchase as paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

namespace MelreRen
{
    public static class IAP
    {
        static readonly Dictionary<string, Product> products = new Dictionary<string, Product>();
        static readonly HashSet<string> purchased = new HashSet<string>();
        static bool approveNext;

        public static UnityEvent<bool> OnPurchasingInitialized { get; private set; }

        public static UnityEvent<string> OnProductPurchased { get; private set; }

        public static bool IsInitialized { get; private set; }

        static IAP()
        {
            Clear();
            StandInEngine.Resetting += Clear;
        }

        static void Clear()
        {
            products.Clear();
            purchased.Clear();
            approveNext = IsInitialized = false;
            OnPurchasingInitialized = new UnityEvent<bool>();
            OnProductPurchased = new UnityEvent<string>();
        }

        public static void Initialize(bool success, params Product[] catalog)
        {
            if (success)
                foreach (var product in catalog) products[product.id] = product;
            IsInitialized = success;
            OnPurchasingInitialized.Invoke(success);
        }

        public static void ApproveNextPurchase() => approveNext = true;

        public static void SetPurchased(string productId) => purchased.Add(productId);

        public static bool AreIAPObjectsLoaded() => IsInitialized && products.Count > 0;

        public static Product GetProduct(string productId) =>
            productId != null && products.TryGetValue(productId, out var product) ? product : null;

        public static bool HasPurchasedProduct(string productId) => productId != null && purchased.Contains(productId);

        public static bool HasPurchasedProduct(string[] productIds) => productIds != null && productIds.Any(HasPurchasedProduct);

        public static void BuyProduct(string productId, Action<bool> callback)
        {
            bool paid = approveNext && IsInitialized && GetProduct(productId) != null;
            approveNext = false;
            if (paid) SetPurchased(productId);
            callback?.Invoke(paid);
            if (paid) OnProductPurchased.Invoke(productId);
        }

        public static void RestorePurchases(Action<bool> callback)
        {
            if (IsInitialized)
                foreach (var id in purchased.Where(products.ContainsKey).ToArray()) OnProductPurchased.Invoke(id);
            callback?.Invoke(IsInitialized);
        }
    }
}
