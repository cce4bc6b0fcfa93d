/*
 * Debug GUI panel that shows level progress from the level manager and lets the user jump to a
 * typed, previous or next level index. Every jump goes through LoadLevel, and the panel is offered
 * only while the level system is enabled and a manager exists.
 */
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
        return "Level";
    }

    public string[] GetUICategories()
    {
        return new[] { "Game" };
    }

    public void OnDebugGUI()
    {
        YLevelManager levelManager = MelreRenShortcuts.LevelManager;
        GUILayout.Label("Level index: " + levelManager.CurrentLevelIndex);
        GUILayout.Label("Tries: " + levelManager.LevelTryAmount);
        GUILayout.Label("Time: " + levelManager.LevelTime.ToString("0.0") + "s, total " + levelManager.LevelTotalTime + "s");
        GUILayout.BeginHorizontal();
        // The field starts null, so an empty string is passed until the first edit.
        m_levelToLoadText = GUILayout.TextField(m_levelToLoadText ?? string.Empty);
        // Text is parsed only on click; non-numeric or negative input, such as "abc" or "-2",
        // loads nothing.
        if (GUILayout.Button("Load", MelreRenGlobals.DebugButtonStyle) && int.TryParse(m_levelToLoadText, out int levelIndex) && levelIndex >= 0)
            LoadLevel(levelManager, levelIndex);
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        // Previous is ignored at index 0, while Next has no upper bound here.
        if (GUILayout.Button("Previous", MelreRenGlobals.DebugButtonStyle) && levelManager.CurrentLevelIndex > 0)
            LoadLevel(levelManager, levelManager.CurrentLevelIndex - 1);
        if (GUILayout.Button("Next", MelreRenGlobals.DebugButtonStyle))
            LoadLevel(levelManager, levelManager.CurrentLevelIndex + 1);
        GUILayout.EndHorizontal();
    }

    private static void LoadLevel(YLevelManager levelManager, int levelIndex)
    {
        // The index must be set first because LoadCurrentLevel loads whatever index is current.
        levelManager.CurrentLevelIndex = levelIndex;
        levelManager.LoadCurrentLevel();
    }

    public bool IsMenuUsable()
    {
        return LevelSettings.Instance.UseLevelSystem && MelreRenShortcuts.LevelManager != null;
    }
}
