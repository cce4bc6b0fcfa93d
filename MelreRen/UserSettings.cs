namespace MelreRen
{
    /// <summary>
    /// Where the player's own settings, such as parameter overrides, are written.
    /// </summary>
    internal static class UserSettings
    {
        internal static string Directory => YSRVSaveSystem.CurrentSlotDirectory;
    }
}
