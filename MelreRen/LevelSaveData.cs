/*
 * Keeps the saved level index, try count and whole-second play time, all stored in one save file.
 */
using System;
using MelreRen;

namespace MelreRen;

[Serializable]
public class LevelSaveData
{
    public int Level;

    public int LevelTryAmount;

    public int TotalLevelTime;

    internal static LevelSaveData Load()
    {
        return YSRVSaveSystem.LoadOrCreate("YSRV_Level.sav", new LevelSaveData());
    }
}
