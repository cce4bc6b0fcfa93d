using System.Linq;

namespace MelreRen
{
    /// <summary>
    /// The overlay's "Game Parameters" panel: its "Settings" value lists the parameters in cache
    /// order, from which the list UI shows the one picked.
    /// </summary>
    internal class GameParametersDebugMenu : IDebugMenu
    {
        public string GetUIName() => "Game Parameters";

        public string[] GetUICategories() => new[] { "Tuning" };

        public bool IsMenuUsable() => true;

        public void OnDebugGUI()
        {
            var panel = DebugManager.Instance.GetPanel("Game Parameters", true);
            if (panel.GetValueIndex("Settings") < 0)
                panel.DebugValues.Add(new DebugManager.DebugValue("Settings", GameParametersManager.m_cachedParameters.Keys.Select(name => new DebugManager.DebugValue(name)).ToList()));
            GameParametersListUI.DrawUI(false, GameParameterCSVImporter.Export);
        }
    }
}
