/*
 * Holds the saved parameter overrides as a name-to-value dictionary; Load reads them from
 * YSRV_GameParameters.sav through YSRVSaveSystem.LoadOrCreate, passing an empty dictionary as the
 * fallback.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace MelreRen
{
    [Serializable]
    public class GameParameterSaveData
    {
        public Dictionary<string, object> GameParametersOverrides = new Dictionary<string, object>();

        internal static GameParameterSaveData Load()
        {
            return new GameParameterSaveData { GameParametersOverrides = YSRVSaveSystem.LoadOrCreate("YSRV_GameParameters.sav", new Dictionary<string, object>()) };
        }
    }
}
