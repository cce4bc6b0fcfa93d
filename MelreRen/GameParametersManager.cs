/*
 * Static registry, filled before the first scene, that holds two dictionaries: the parameters
 * keyed by field name, and the override values loaded from the save file. Override entries are
 * keyed as "GameParameter." plus a name, and AddOverride and RemoveOverride call
 * YSRVSaveSystem.SaveOverrides after each change. LoadOverrides replaces the dictionary object
 * rather than merging into it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace MelreRen
{
    [ExecutionOrder(-1000)]
    internal class GameParametersManager
    {
        internal static Dictionary<string, object> m_overrideCache = new Dictionary<string, object>();

        internal static Dictionary<string, IGameParameter> m_cachedParameters = new Dictionary<string, IGameParameter>();

        /// <summary>
        /// Runs before the first scene. Overrides are loaded first, then each parameter field is
        /// cached by field name; a second start in one session replaces the cached parameters.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void Init()
        {
            LoadOverrides();

            foreach (var field in GameParameterList.Get().GetType().GetFields())
            {
                if (typeof(IGameParameter).IsAssignableFrom(field.FieldType))
                {
                    m_cachedParameters[field.Name] = field.GetValue(GameParameterList.Get()) as IGameParameter;
                }
            }
        }

        private static void LoadABConfig()
        {

        }

        internal static void LoadOverrides()
        {
            m_overrideCache = GameParameterSaveData.Load().GameParametersOverrides;
        }

        internal static void AddOverride(string name, object value)
        {
            // The prefix is added here, so callers pass the bare name; a repeated name overwrites
            // the earlier value.
            m_overrideCache["GameParameter." + name] = value;
            YSRVSaveSystem.SaveOverrides();
        }

        internal static bool HasOverride(string name)
        {
            return m_overrideCache.ContainsKey("GameParameter." + name);
        }

        internal static int GetOverrideCount()
        {
            // Counts only keys carrying the prefix, so other entries in the loaded dictionary are
            // ignored; for example, keys "GameParameter.ShootRange" and "Other" give 1.
            return m_overrideCache.Where((x) => x.Key.StartsWith("GameParameter.")).Count();
        }

        internal static void RemoveOverride(string name)
        {
            m_overrideCache.Remove("GameParameter." + name);
            YSRVSaveSystem.SaveOverrides();
        }
    }
}
