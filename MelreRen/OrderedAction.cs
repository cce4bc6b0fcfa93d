using System.Collections.Generic;

namespace MelreRen
{
    /// <summary>
    /// Callbacks run in priority order (higher first; equal priorities in the order they were added).
    /// </summary>
    public class OrderedAction<T>
    {
        public delegate void Del(T arg);

        private readonly List<KeyValuePair<int, Del>> m_actions = new List<KeyValuePair<int, Del>>();

        public void Add(Del action, int priority = 0)
        {
            m_actions.Insert(m_actions.FindLastIndex(a => a.Key >= priority) + 1, new KeyValuePair<int, Del>(priority, action));
        }

        public void Invoke(T arg)
        {
            foreach (KeyValuePair<int, Del> action in m_actions.ToArray())
                action.Value(arg);
        }
    }

    /// <summary>
    /// Callbacks run in priority order (higher first; equal priorities in the order they were added).
    /// </summary>
    public class OrderedAction<T1, T2>
    {
        public delegate void Del(T1 arg1, T2 arg2);

        private readonly List<KeyValuePair<int, Del>> m_actions = new List<KeyValuePair<int, Del>>();

        public void Add(Del action, int priority = 0)
        {
            m_actions.Insert(m_actions.FindLastIndex(a => a.Key >= priority) + 1, new KeyValuePair<int, Del>(priority, action));
        }

        public void Remove(Del action)
        {
            int index = m_actions.FindIndex(a => a.Value == action);
            if (index >= 0)
                m_actions.RemoveAt(index);
        }

        public void Invoke(T1 arg1, T2 arg2)
        {
            foreach (KeyValuePair<int, Del> action in m_actions.ToArray())
                action.Value(arg1, arg2);
        }
    }
}
