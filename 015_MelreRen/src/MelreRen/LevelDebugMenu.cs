using UnityEngine;

namespace MelreRen;

public class LevelDebugMenu : IDebugMenu
{
    /// <summary>
    /// Holds the level typed into the debug GUI until it is loaded.
    /// </summary>
    private string m_levelToLoadText;

    public string GetUIName()
    {
        return null;
    }

    public string[] GetUICategories()
    {
        return null;
    }

    public void OnDebugGUI()
    {
    }

    public bool IsMenuUsable()
    {
        return default(bool);
    }
}
