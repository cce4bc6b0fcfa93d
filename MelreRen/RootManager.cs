using System.Collections.Generic;
using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Holds one instance per root manager name for the session, created on first request.
	/// </summary>
	public static class RootManager
	{
		private static readonly Dictionary<string, object> s_instances = new Dictionary<string, object>();

		public static bool GetInstance<T>(string name, out T instance) where T : class, new()
		{
			if (!s_instances.TryGetValue(name, out object found))
			{
				s_instances[name] = found = new T();
			}
			instance = found as T;
			return instance != null;
		}

		// Each start begins without managers, so nothing from a previous session is reused.
		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
		private static void Clear()
		{
			s_instances.Clear();
		}
	}
}
