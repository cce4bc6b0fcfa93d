/*
 * Serializable play-time and session counters, loaded from a save file or created fresh.
 */
using System;

namespace MelreRen
{
    [Serializable]
    public class AnalyticsSaveData
    {
        public float TotalGameTime;
        public int SessionAmount;

        internal static AnalyticsSaveData Load()
        {
            return YSRVSaveSystem.LoadOrCreate("YSRV_Analytics.sav", new AnalyticsSaveData());
        }
    }
}
