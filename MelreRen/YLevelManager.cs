/*
 * Tracks which level is loaded, counts tries and play time, and keeps per-level currency totals,
 * all driven by game state changes. At startup one instance is created if the settings enable the
 * level system. Init then loads the save data, subscribes to state changes and starts a timer
 * coroutine. Each new state is looked up in the settings' state arrays to start, stop, record,
 * advance, unload or load a level. The index, tries and total time live in the save data object,
 * which this class writes to disk only on victory or defeat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelreRen;

public class YLevelManager
{
    /// <summary>
    /// Created in Init, so it is null until that runs; it fires after the new theme is set.
    /// </summary>
    public OrderedAction<GameLevel> OnLevelLoad;

    public OrderedAction<GameLevel> OnLevelUnload;

    /// <summary>
    /// Holds per-level totals for tracked currencies only and is emptied each time a level starts.
    /// </summary>
    private Dictionary<GCurrency, float> m_currencyInGameAmount;

    /// <summary>
    /// Level start states set this and level end states clear it; the timer coroutine reads it
    /// every frame.
    /// </summary>
    private bool m_isLevelTimerRunning;

    /// <summary>
    /// The index, try and time properties all read or write this object, so none of them work
    /// before Init assigns it.
    /// </summary>
    internal LevelSaveData LevelSaveData { get; private set; }

    public int CurrentLevelIndex
    {
        get
        {
            return LevelSaveData.Level;
        }
        set
        {
            // Tries and time count per level, so a new index starts them again.
            LevelSaveData.Level = value;
            LevelTryAmount = 0;
            LevelTotalTime = 0;
        }
    }

    public int LevelTryAmount
    {
        get
        {
            return LevelSaveData.LevelTryAmount;
        }
        private set
        {
            LevelSaveData.LevelTryAmount = value;
        }
    }

    public int LevelTotalTime
    {
        get
        {
            return LevelSaveData.TotalLevelTime;
        }
        private set
        {
            LevelSaveData.TotalLevelTime = value;
        }
    }

    public GameLevel CurrentLevel { get; private set; }

    /// <summary>
    /// Counts seconds of the current attempt, only while the timer flag is on, and resets to zero
    /// on each level start.
    /// </summary>
    public float LevelTime { get; private set; }

    public bool IsLevelLoaded { get; private set; }

    private static void CreateLevelManager()
    {
        // With the level system off, the shortcut stays null and the later Init hook does nothing.
        MelreRenShortcuts.LevelManager = LevelSettings.Instance.UseLevelSystem ? new YLevelManager() : null;
    }

    /// <summary>
    /// The manager is created before the scene loads and initialised after it, once the game state
    /// manager exists, so the two startup hooks keep this order.
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    private static void RunOnStart()
    {
        CreateLevelManager();
    }

    [RuntimeInitializeOnLoadMethod]
    private static void InitLevelManager()
    {
        MelreRenShortcuts.LevelManager?.Init();
    }

    private void Init()
    {
        // Loaded first because the properties and the LoadCurrentLevel call below read it.
        LevelSaveData = LevelSaveData.Load();
        m_currencyInGameAmount = new Dictionary<GCurrency, float>();
        OnLevelLoad = new OrderedAction<GameLevel>();
        OnLevelUnload = new OrderedAction<GameLevel>();
        MelreRenShortcuts.GameStateManager.OnStateChanged.Add(OnStateChanged);
        // The coroutine runs for the whole game; only m_isLevelTimerRunning decides whether it
        // counts.
        CoroutineHelper.Start(LevelTimer());
        if (LevelSettings.Instance.LoadLevelOnStart)
            LoadCurrentLevel();
    }

    private IEnumerator LevelTimer()
    {
        while (true)
        {
            if (m_isLevelTimerRunning)
                LevelTime += Time.deltaTime;
            yield return null;
        }
    }

    // The level is recorded before the index moves on, and unloaded before the next one loads.
    private void OnStateChanged(EGameState newState, EGameState oldState)
    {
        LevelSettings settings = LevelSettings.Instance;
        // A state listed in several arrays runs each matching action, in the order of these
        // checks.
        if (Array.IndexOf(settings.LevelStartStates, newState) >= 0)
            OnNewLevel();
        if (Array.IndexOf(settings.LeveEndStates, newState) >= 0)
            m_isLevelTimerRunning = false;
        if (Array.IndexOf(settings.LevelVictoryStates, newState) >= 0)
            OnVictory();
        if (Array.IndexOf(settings.LevelDefeatStates, newState) >= 0)
            OnGameOver();
        if (Array.IndexOf(settings.IncrementLevelStates, newState) >= 0)
            CurrentLevelIndex++;
        if (Array.IndexOf(settings.UnloadLevelStates, newState) >= 0)
            UnloadLevel();
        if (Array.IndexOf(settings.LoadLevelStates, newState) >= 0)
            LoadCurrentLevel();
    }

    private void UnloadLevel()
    {
        // Makes repeated unloads harmless and keeps the unload event from firing with no level.
        if (!IsLevelLoaded)
            return;
        // Listeners are told before CurrentLevel is cleared, so they still receive the outgoing
        // level.
        OnLevelUnload.Invoke(CurrentLevel);
        CurrentLevel = null;
        IsLevelLoaded = false;
    }

    internal void LoadCurrentLevel()
    {
        LoadLevel(GetLevelToLoad());
    }

    private void LoadLevel(GameLevel level)
    {
        // Gives the previous level its unload event before CurrentLevel is replaced.
        UnloadLevel();
        CurrentLevel = level;
        IsLevelLoaded = true;
        ThemeManager.Instance.SetNewTheme(level.LevelTheme);
        OnLevelLoad.Invoke(level);
    }

    public GameLevel GetLevelToLoad()
    {
        return GetLevelForIndex(CurrentLevelIndex);
    }

    public GameLevel GetLevelForIndex(int levelIndex)
    {
        GameLevel[] levels = LevelSettings.Instance.LevelList.Levels;
        int loop = LevelSettings.Instance.LoopLevelIndex;
        // Only indices at or past the end are remapped. With 10 levels and LoopLevelIndex 5, index
        // 12 gives 5 + (7 % 5) = 7 and index 10 gives 5; with a negative loop index both give 9.
        if (levelIndex >= levels.Length)
            levelIndex = loop < 0 ? levels.Length - 1 : loop + (levelIndex - loop) % (levels.Length - loop);
        return levels[levelIndex];
    }

    public float GetLevelCurrencyAmount(GCurrency currency)
    {
        // Untracked currencies, and tracked ones not yet earned this level, report 0.
        return m_currencyInGameAmount.TryGetValue(currency, out float amount) ? amount : 0f;
    }

    public void MultiplyLevelCurrency(GCurrency currency, float multiplier)
    {
        // Only currencies already earned this level are scaled; others stay absent rather than
        // being stored as 0.
        if (m_currencyInGameAmount.ContainsKey(currency))
            m_currencyInGameAmount[currency] *= multiplier;
    }

    // The balance gets the money; tracked currencies also count it in the level total.
    public void AddMoney(GCurrency currency, float amount)
    {
        MelreRenShortcuts.Inventory.AddMoney(currency, amount);
        // For a tracked currency, adding 5 and then 3 makes the level total 8 until the next level
        // start clears it.
        if (Array.IndexOf(LevelSettings.Instance.CurrenciesToTrack, currency) >= 0)
            m_currencyInGameAmount[currency] = GetLevelCurrencyAmount(currency) + amount;
    }

    private void OnNewLevel()
    {
        LevelTryAmount++;
        LevelTime = 0f;
        m_isLevelTimerRunning = true;
        m_currencyInGameAmount.Clear();
    }

    private void OnVictory()
    {
        // Truncates to whole seconds, so an attempt of 12.7 seconds adds 12.
        LevelTotalTime += (int)LevelTime;
        YSRVSaveSystem.Save(LevelSaveData);
    }

    private void OnGameOver()
    {
        // Defeat records time and saves just as victory does, so failed attempts also count toward
        // the total.
        LevelTotalTime += (int)LevelTime;
        YSRVSaveSystem.Save(LevelSaveData);
    }
}
