using System.IO;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Where the parameter sheets are kept.
    /// </summary>
    internal static class AssetDatabase
    {
        internal static string AssetDatabasePathParameterSheets => Path.Combine(Application.persistentDataPath, "ParameterSheets");
    }
}
