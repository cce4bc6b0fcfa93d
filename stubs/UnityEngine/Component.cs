// Stand-in for Unity's Component, Behaviour, MonoBehaviour and ScriptableObject: component lookups, enabled state, coroutines and Invoke.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject?.transform;
        public string tag { get => m_gameObject.tag; set => m_gameObject.tag = value; }

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => m_gameObject.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb) StandInEngine.Refresh(mb);
            }
        }

        public bool isActiveAndEnabled => m_enabled && m_gameObject is not null && m_gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;
        internal int m_order;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine, null);
        }

        public void StopCoroutine(Coroutine routine) => routine?.Stop();
        public void StopCoroutine(IEnumerator routine) => Coroutine.StopWhere(c => c.m_routine == routine);
        public void StopAllCoroutines() => Coroutine.StopWhere(c => c.m_owner == this && c.m_invoke == null);

        public void Invoke(string methodName, float time)
        {
            var method = StandInEngine.Message(GetType(), methodName, Type.EmptyTypes);
            if (method == null) Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else Coroutine.Start(this, Invoking(method, time), methodName);
        }

        IEnumerator Invoking(MethodInfo method, float time)
        {
            yield return new WaitForSeconds(time);
            StandInEngine.Call(this, method);
        }

        public void CancelInvoke() => Coroutine.StopWhere(c => c.m_owner == this && c.m_invoke != null);
        public void CancelInvoke(string methodName) => Coroutine.StopWhere(c => c.m_owner == this && c.m_invoke == methodName);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            FillSerialized(so);
            StandInEngine.Refresh(so);
            return so;
        }
    }
}
