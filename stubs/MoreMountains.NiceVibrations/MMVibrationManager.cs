// Stand-in for MoreMountains NiceVibrations: vibrates nothing, records each haptic asked for.
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    /// <summary>
    /// Fewer members than NiceVibrations' HapticTypes, which also has Warning and heavier impacts.
    /// </summary>
    public enum HapticTypes { Selection, Success, Failure, LightImpact, None }

    public static class MMVibrationManager
    {
        public static readonly List<HapticTypes> Haptics = new List<HapticTypes>();

        static MMVibrationManager() => StandInEngine.Resetting += Haptics.Clear;

        public static void Haptic(HapticTypes type)
        {
            if (type != HapticTypes.None) Haptics.Add(type);
        }
    }
}
