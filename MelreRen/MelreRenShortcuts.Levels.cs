/*
 * Exposes the single level manager, which stays null when the level system is turned off.
 */
using MelreRen;

public static partial class MelreRenShortcuts
{
    public static YLevelManager LevelManager { get; internal set; }
}
