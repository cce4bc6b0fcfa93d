using System.Linq;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Settings asset read through one static instance. An asset publishes itself when it is
    /// enabled; before that the first loaded asset of the type is used, or, when the project holds
    /// none, an instance with the defaults written in code.
    /// </summary>
    public class ScriptableObjectSingleton<T> : ScriptableObject where T : ScriptableObjectSingleton<T>
    {
        private static T s_instance;

        public static T Instance => Get();

        public static T Get()
        {
            if (s_instance == null)
                s_instance = Resources.LoadAll<T>("").FirstOrDefault() ?? CreateInstance<T>();
            return s_instance;
        }

        protected virtual void OnEnable()
        {
            s_instance = (T)this;
        }
    }
}
