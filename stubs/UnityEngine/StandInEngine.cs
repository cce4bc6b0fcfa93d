// Stand-in engine host API, core part: boot with start-up hooks, frames with Unity's message order, pause, quit and reset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class StandInEngine
    {
        internal static readonly List<(Object obj, double at)> s_pendingDestroy = new List<(Object, double)>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Assembly, (MethodInfo method, RuntimeInitializeLoadType when)[]> s_hooks = new Dictionary<Assembly, (MethodInfo, RuntimeInitializeLoadType)[]>();

        public static event Action Frame;
        public static event Action Resetting;
        const float FrameDeltaTime = 1f / 60f;

        public static void Boot(string dataPath, Action buildScene = null)
        {
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            try { Assembly.Load("MelreRen"); } catch (FileNotFoundException) { }
            var hooks = AppDomain.CurrentDomain.GetAssemblies().Where(a => a == typeof(Object).Assembly || !a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == "Stubs"))
                .SelectMany(Hooks).ToList();
            void Run(RuntimeInitializeLoadType when)
            {
                foreach (var hook in hooks.Where(h => h.when == when)) Call(null, hook.method);
            }
            Run(RuntimeInitializeLoadType.SubsystemRegistration);
            Run(RuntimeInitializeLoadType.AfterAssembliesLoaded);
            Run(RuntimeInitializeLoadType.BeforeSplashScreen);
            Run(RuntimeInitializeLoadType.BeforeSceneLoad);
            buildScene?.Invoke();
            SceneManager.RaiseLoaded();
            Run(RuntimeInitializeLoadType.AfterSceneLoad);
        }

        static (MethodInfo method, RuntimeInitializeLoadType when)[] Hooks(Assembly assembly)
        {
            if (s_hooks.TryGetValue(assembly, out var found)) return found;
            Type[] types;
            try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            return s_hooks[assembly] = types.Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Select(m => (m, a: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(h => h.a != null).Select(h => (h.m, h.a.loadType)).ToArray();
        }

        public static void RegisterResource(string path, Object asset) => Resources.s_assets.Add((path, asset));

        public static void Touch(Vector2 screenPosition) => Input.s_queued = screenPosition;

        /// <summary>
        /// Each frame lasts exactly 1/60 s here, whereas Unity measures real elapsed time.
        /// </summary>
        public static void StepSeconds(float seconds) => Step(Math.Max(1, (int)Math.Ceiling(seconds / FrameDeltaTime - 1e-4)));

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Time.Advance(FrameDeltaTime);
                Input.NextFrame();
                foreach (var mb in s_behaviours.ToArray()) if (!mb.m_started && mb.m_live) { mb.m_started = true; Send(mb, "Start"); }
                // No FixedUpdate is sent here, whereas Unity's loop runs it at a fixed step before
                // Update.
                SendAll("Update", Running);
                foreach (Action handler in Frame?.GetInvocationList() ?? Array.Empty<Delegate>()) Guard(handler);
                Coroutine.Run(false);
                SendAll("LateUpdate", Running);
                GUI.BeginStandInPass();
                // OnGUI runs once per frame here, whereas Unity calls it at least twice (a layout
                // pass and a repaint pass).
                SendAll("OnGUI", Running);
                GUI.EndStandInPass();
                Coroutine.Run(true);
                foreach (var due in s_pendingDestroy.Where(d => d.at <= Time.timeAsDouble).ToArray())
                {
                    s_pendingDestroy.Remove(due);
                    DestroyNow(due.obj);
                }
            }
        }

        public static void Pause(bool paused) => SendAll("OnApplicationPause", AwokenAndActive, paused);

        /// <summary>
        /// Only the message is sent here, whereas Unity disables and destroys every object after
        /// OnApplicationQuit.
        /// </summary>
        public static void Quit() => SendAll("OnApplicationQuit", AwokenAndActive);

        public static void Reset()
        {
            foreach (var go in Object.s_all.OfType<GameObject>().Where(g => g.transform.m_parent is null).ToArray()) DestroyNow(go);
            foreach (var obj in Object.s_all.ToArray()) DestroyNow(obj);
            foreach (var obj in Object.s_all) obj.m_destroyed = true;
            Object.s_all.Clear();
            ResetState();
            Resetting?.Invoke();
        }

        static void ResetState()
        {
            s_behaviours.Clear();
            s_pendingDestroy.Clear();
            Coroutine.s_running.Clear();
            Resources.s_assets.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset();
            SceneManager.Reset();
        }

        // Sends a message, in execution order, to each behaviour (of those tracked when it begins) that matches when its turn comes.
        static void SendAll(string name, Func<MonoBehaviour, bool> when, params object[] args)
        {
            foreach (var mb in s_behaviours.ToArray()) if (when(mb)) Send(mb, name, args);
        }

        static bool Running(MonoBehaviour mb) => mb.m_started && mb.m_live;
        static bool AwokenAndActive(MonoBehaviour mb) => mb.m_awoken && mb.gameObject.activeInHierarchy;

        internal static void Track(MonoBehaviour mb)
        {
            mb.m_order = mb.GetType().GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0;
            int at = s_behaviours.FindLastIndex(b => b.m_order <= mb.m_order) + 1;
            s_behaviours.Insert(at, mb);
        }

        // Brings a behaviour's messages in line with its state: Awake once its GameObject is active, then OnEnable/OnDisable.
        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.m_destroyed) return;
            if (!mb.m_awoken && mb.gameObject.activeInHierarchy && !mb.m_dying) { mb.m_awoken = true; Send(mb, "Awake"); }
            bool live = mb.m_enabled && mb.gameObject.activeInHierarchy && !mb.m_dying && !mb.m_destroyed;
            if (live && !mb.m_live && mb.m_awoken) { mb.m_live = true; Send(mb, "OnEnable"); }
            else if (!live && mb.m_live) { mb.m_live = false; Send(mb, "OnDisable"); }
            if (!mb.gameObject.activeInHierarchy || mb.m_dying) Coroutine.StopWhere(c => c.m_owner == mb);
        }

        internal static void Refresh(ScriptableObject so)
        {
            if (!so.m_awoken && !so.m_dying) { so.m_awoken = true; Send(so, "Awake"); }
            if (!so.m_live && !so.m_dying) { so.m_live = true; Send(so, "OnEnable"); }
            else if (so.m_live && so.m_dying) { so.m_live = false; Send(so, "OnDisable"); }
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (var c in go.m_components.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
            foreach (var child in go.transform.m_children.ToArray()) RefreshTree(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            obj.m_dying = true;
            switch (obj)
            {
                case GameObject go:
                    RefreshTree(go);
                    foreach (var child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
                    foreach (var c in go.m_components.ToArray().Reverse()) DestroyNow(c);
                    go.transform.m_parent?.m_children.Remove(go.transform);
                    break;
                case Component c:
                    if (c is MonoBehaviour mb)
                    {
                        Refresh(mb);
                        if (mb.m_awoken) Send(mb, "OnDestroy");
                        s_behaviours.Remove(mb);
                    }
                    if (!(c is Transform)) c.m_gameObject?.m_components.Remove(c);
                    break;
                case ScriptableObject so:
                    Refresh(so);
                    if (so.m_awoken) Send(so, "OnDestroy");
                    break;
            }
            obj.m_destroyed = true;
            Object.s_all.Remove(obj);
        }

        internal static MethodInfo Message(Type type, string name, Type[] parameters)
        {
            if (s_messages.TryGetValue((type, name), out var method)) return method;
            for (var t = type; method == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
            return s_messages[(type, name)] = method;
        }

        static void Send(Object target, string name, params object[] args)
        {
            var method = Message(target.GetType(), name, args.Length == 0 ? Type.EmptyTypes : new[] { typeof(bool) });
            if (method != null) Call(target, method, args);
        }

        // Calls a message or hook the way Unity does: an exception is logged and the frame goes on; a returned IEnumerator runs as a coroutine.
        internal static void Call(Object target, MethodInfo method, params object[] args)
        {
            try
            {
                if (method.Invoke(target, args) is System.Collections.IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException, target); }
        }

        static void Guard(Action handler)
        {
            try { handler(); } catch (Exception e) { Debug.LogException(e); }
        }
    }
}
