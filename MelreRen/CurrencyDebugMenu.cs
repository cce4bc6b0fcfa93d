/*
 * Debug panel for editing every currency's balance in the loaded inventory. A toolbar picks a step
 * size. Each currency in GCurrencyList then gets a row showing its balance, with buttons that add
 * or subtract that step through MelreRenShortcuts.Inventory. Until ItemSystem reports it is
 * initialized, only a notice is drawn.
 */
using UnityEngine;

namespace MelreRen
{
    public class CurrencyDebugMenu : IDebugMenu
    {
        /// <summary>
        /// Parallel to m_currencyStepString: the same index gives both the amount applied and the
        /// label shown, so the two arrays must keep equal length and order.
        /// </summary>
        private readonly int[] m_currencyStep = new int[] {1, 5, 10, 50, 100, 1000, 5000, 10000};

        private readonly string[] m_currencyStepString = new string[]
            {"1", "5", "10", "50", "100", "1000", "5000", "10000"};

        /// <summary>
        /// Selected toolbar slot, starting at 0 (a step of 1), used to index both step arrays.
        /// </summary>
        private int m_stepIndex;

        public string GetUIName()
        {
            return "Currency";
        }

        public string[] GetUICategories()
        {
            return new[] {"Game"};
        }

        /// <summary>
        /// Once ItemSystem is ready: the step toolbar, then each currency's balance with buttons
        /// that add or remove the chosen step.
        /// </summary>
        public void OnDebugGUI()
        {
            if (!ItemSystem.Initialized)
            {
                GUILayout.Label("ItemSystem is not initialized! Currency Menus is not available.");
                return;
            }

            m_stepIndex = GUILayout.Toolbar(m_stepIndex, m_currencyStepString);
            foreach (GCurrency currency in GCurrencyList.Instance.Currencies)
            {
                GUILayout.BeginHorizontal();
                GUILayout.Label(currency.CurrencyName + ": " + MelreRenShortcuts.Inventory.GetMoney(currency));
                if (GUILayout.Button("+" + m_currencyStepString[m_stepIndex] + " " + currency.CurrencyName))
                    MelreRenShortcuts.Inventory.AddMoney(currency, m_currencyStep[m_stepIndex]);
                // Subtracts through RemoveMoney, which adds the negated step, so wallet listeners
                // fire as for any other change.
                if (GUILayout.Button("-" + m_currencyStepString[m_stepIndex] + " " + currency.CurrencyName))
                    MelreRenShortcuts.Inventory.RemoveMoney(currency, m_currencyStep[m_stepIndex]);
                GUILayout.EndHorizontal();
            }
        }

        public bool IsMenuUsable()
        {
            return ItemSystem.Initialized;
        }
    }
}
