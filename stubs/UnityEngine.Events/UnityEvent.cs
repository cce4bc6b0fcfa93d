// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvents with runtime listeners (no persistent calls).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Unity also has UnityAction and UnityEvent with up to four arguments; only none or one exist
    /// here.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase<TCall> where TCall : Delegate
    {
        [NonSerialized] private List<TCall> m_calls;

        private List<TCall> Calls => m_calls ??= new List<TCall>();
        public void AddListener(TCall call) => Calls.Add(call);
        public void RemoveListener(TCall call) => Calls.RemoveAll(c => c.Equals(call));
        protected TCall[] Snapshot() => Calls.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { foreach (var call in Snapshot()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { foreach (var call in Snapshot()) call(arg0); }
    }
}
