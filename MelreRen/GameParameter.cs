using System;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// A tunable value: the override saved under its Name when there is one, else the default set in
    /// the asset. The label is for display only.
    /// </summary>
    [Serializable]
    public class GameParameter<T> : IGameParameter
    {
        [SerializeField]
        private T m_defaultValue;

        [SerializeField]
        private string m_label;

        [SerializeField]
        private string m_description;

        [SerializeField]
        private bool m_hidden;

        public event Action OnChanged;

        public GameParameter(T value, string label)
        {
            m_defaultValue = value;
            m_label = label;
        }

        public string Name { get; set; }

        public bool Hidden => m_hidden;

        public bool Overriden => GameParametersManager.HasOverride(Name);

        public T Value => GameParametersManager.m_overrideCache.TryGetValue("GameParameter." + Name, out var value) ? (T)value : m_defaultValue;

        public void Reset()
        {
            GameParametersManager.RemoveOverride(Name);
            OnChanged?.Invoke();
        }

        public object GetDefaultValue() => m_defaultValue;

        public string GetDescription() => m_description;

        public void SetDescription(string description) => m_description = description;

        public void ResetOnChangedEvent() => OnChanged = null;
    }
}
