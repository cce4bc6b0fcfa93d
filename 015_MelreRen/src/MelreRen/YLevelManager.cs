using System.Collections.Generic;
using UnityEngine;

namespace MelreRen;

/// <summary>
/// Tracks the current level, attempts and play time, and loads or unloads levels when the game
/// state changes.
/// </summary>
public class YLevelManager
{
    public OrderedAction<GameLevel> OnLevelLoad;

    public OrderedAction<GameLevel> OnLevelUnload;

    /// <summary>
    /// In-level totals for each tracked currency, kept apart from the player's overall balance so
    /// they can be boosted when the level ends.
    /// </summary>
    private Dictionary<GCurrency, float> m_currencyInGameAmount;

    internal LevelSaveData LevelSaveData { get; private set; }

    public int CurrentLevelIndex
    {
        get
        {
            return default(int);
        }
        set
        {
        }
    }

    public int LevelTryAmount
    {
        get
        {
            return default(int);
        }
        private set
        {
        }
    }

    public int LevelTotalTime
    {
        get
        {
            return default(int);
        }
        private set
        {
        }
    }

    public GameLevel CurrentLevel { get; private set; }

    public float LevelTime { get; private set; }

    public bool IsLevelLoaded { get; private set; }

    private static void CreateLevelManager()
    {
    }

    /// <summary>
    /// Both startup hooks run through Unity's runtime initialization, and the attribute alone does
    /// not fix their order.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    private static void RunOnStart()
    {
    }

    [RuntimeInitializeOnLoadMethod]
    private static void InitLevelManager()
    {
    }

    private void Init()
    {
    }

    private void OnStateChanged(EGameState newState, EGameState oldState)
    {
    }

    private void UnloadLevel()
    {
    }

    private void LoadCurrentLevel()
    {
    }

    private void LoadLevel(GameLevel level)
    {
    }

    public GameLevel GetLevelToLoad()
    {
        return null;
    }

    /// <summary>
    /// Past the end of the list, the index wraps back to LoopLevelIndex.
    /// </summary>
    public GameLevel GetLevelForIndex(int levelIndex)
    {
        return null;
    }

    public float GetLevelCurrencyAmount(GCurrency currency)
    {
        return default(float);
    }

    /// <summary>
    /// Scales only the in-level total, for example a 2x bonus at the end of a level.
    /// </summary>
    public void MultiplyLevelCurrency(GCurrency currency, float multiplier)
    {
    }

    public void AddMoney(GCurrency currency, float amount)
    {
    }

    private void OnNewLevel()
    {
    }

    private void OnVictory()
    {
    }

    private void OnGameOver()
    {
    }
}
