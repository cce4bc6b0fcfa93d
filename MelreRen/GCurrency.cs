/*
 * Data assets for the economy: currencies that settle a price through a callback, a
 * currency-and-amount pair, the singleton list of currencies with its main one, an
 * item-and-quantity stack and rarity tiers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelreRen
{
    public abstract partial class GCurrency : ScriptableObject
    {
        public string CurrencyName;
        public StringSpriteDictionary Icons;

        /// <summary>
        /// Subclasses report success or failure through resultCallback rather than a return value.
        /// </summary>
        public abstract void HandleTransaction(Action<bool> resultCallback, float price);

        public abstract bool IsIndependent();
    }

    [Serializable]
    public struct GCurrencyAmount
    {
        public GCurrency Currency;
        public float Amount;
    }

    /// <summary>
    /// MainCurrency is the default used by the shop, item worth and MelreRenShortcuts.
    /// </summary>
    public class GCurrencyList : ScriptableObjectSingleton<GCurrencyList>
    {
        public List<GCurrency> Currencies;
        public GCurrency MainCurrency;
    }

    [Serializable]
    public class GItemStack
    {
        public GItem Item;
        public int Quantity;
    }

    public enum GItemRarity
    {
        COMMON,
        RARE,
        EPIC,
        LEGENDARY,
        UNIQUE
    }
}
