// Stand-in for Unity's UnityEngine.SceneManagement: the one scene the host builds, reported loaded once at boot.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene { }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void RaiseLoaded() => sceneLoaded?.Invoke(new Scene(), LoadSceneMode.Single);
        internal static void Reset() => sceneLoaded = null;
    }
}
