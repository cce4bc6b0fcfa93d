/*
 * Serializable handle that stores only a parameter's field name and resolves it against
 * GameParametersManager.m_cachedParameters on first use, so it can only be read after the manager
 * has filled that cache before the first scene. The resolved GameParameter is kept in m_parameter,
 * and the implicit conversion follows the same branch as GetValue, so a reference can be read as a
 * plain T.
 */
using UnityEngine;

namespace MelreRen
{
    [System.Serializable]
    public class GameParameterReference<T>
    {
        [SerializeField]
        private string m_variableName;

        private GameParameter<T> m_parameter;

        public GameParameter<T> Parameter
        {
            // ??= resolves only once; a missing name throws KeyNotFoundException, and a parameter
            // of another type throws InvalidCastException.
            get => m_parameter ??= (GameParameter<T>)GameParametersManager.m_cachedParameters[m_variableName];
        }

        /// <summary>
        /// An overridden parameter returns its stored value; otherwise the name is looked up in the
        /// manager cache, so an unknown name fails there.
        /// </summary>
        public T GetValue()
        {
            if (Parameter.Overriden)
            {
                return m_parameter.Value;
            }
            else
            {
                return ((GameParameter<T>)GameParametersManager.m_cachedParameters[m_variableName]).Value;
            }
        }

        internal void ResetParameter()
        {
            Parameter.Reset();
        }

        public static implicit operator T(GameParameterReference<T> value)
        {
            if (value.Parameter.Overriden)
            {
                return value.m_parameter.Value;
            }
            else
            {
                return ((GameParameter<T>)GameParametersManager.m_cachedParameters[value.m_variableName]).Value;
            }
        }

        public override string ToString()
        {
            return GetValue().ToString();
        }
    }
}
