using UnityEngine;

namespace MelreRen
{
    public class CurrencyDebugMenu : IDebugMenu
    {
        /// <summary>
        /// Each step value pairs by index with the label in m_currencyStepString; keep both arrays
        /// the same length and order.
        /// </summary>
        private readonly int[] m_currencyStep = new int[] {1, 5, 10, 50, 100, 1000, 5000, 10000};

        private readonly string[] m_currencyStepString = new string[]
            {"1", "5", "10", "50", "100", "1000", "5000", "10000"};

        public string GetUIName()
        {
            return "Currency";
        }

        public string[] GetUICategories()
        {
            return new string[] { };
        }

        /// <summary>
        /// Only the not-initialized guard is drawn here; when ItemSystem is ready nothing is laid
        /// out.
        /// </summary>
        public void OnDebugGUI()
        {
            if (!ItemSystem.Initialized)
            {
                GUILayout.Label("ItemSystem is not initialized! Currency Menus is not available.");
                return;
            }
        }

        /// <summary>
        /// Mirrors the guard in OnDebugGUI so the menu is offered only once ItemSystem is
        /// initialized.
        /// </summary>
        public bool IsMenuUsable()
        {
            return ItemSystem.Initialized;
        }
    }
}
