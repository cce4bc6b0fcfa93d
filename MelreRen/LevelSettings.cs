/*
 * Configures the level system as a singleton asset. It sets whether the system runs, which levels
 * it uses, how indices past the end wrap, which currencies are counted per level, and which game
 * states trigger each level action.
 */
using UnityEngine;

namespace MelreRen;

public class LevelSettings : ScriptableObjectSingleton<LevelSettings>
{
    public bool UseLevelSystem;

    public LevelList LevelList;

    public bool LoadLevelOnStart;

    /// <summary>
    /// A negative value makes every index past the end load the last level instead of looping.
    /// </summary>
    [Tooltip("None = Looping behavior is disabled\nEx: There is 10 levels, if you want the loop to start at level 6 then put 5 (index of 6th level)")]
    public int LoopLevelIndex;

    [Tooltip("List of currencies that will track the in-game amount for the player (how much money the player got in total in the current level).\nThis is useful if you want to add more to it when the level ends for bonus, rewards, etc.")]
    public GCurrency[] CurrenciesToTrack;

    /// <summary>
    /// Each of these arrays is checked against every new game state, and one state may appear in
    /// several.
    /// </summary>
    public EGameState[] LevelStartStates;

    /// <summary>
    /// Reaching one of these states only stops the level timer.
    /// </summary>
    public EGameState[] LeveEndStates;

    public EGameState[] IncrementLevelStates;

    public EGameState[] LoadLevelStates;

    public EGameState[] UnloadLevelStates;

    public EGameState[] LevelVictoryStates;

    public EGameState[] LevelDefeatStates;
}
