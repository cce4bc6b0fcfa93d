// Stand-in for Unity's Material: property values set by name or id and readable back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<int, object> m_values;
        [System.NonSerialized] internal Renderer m_owner;

        /// <summary>
        /// The shader argument is ignored and not kept, unlike Unity, where the material uses it as
        /// its shader.
        /// </summary>
        public Material(Shader shader) { m_values = new Dictionary<int, object>(); }
        public Material(Material source) { name = source.name; m_values = new Dictionary<int, object>(source.m_values); }

        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int id, float value) => m_values[id] = value;
        public void SetInt(string name, int value) => SetFloat(name, value);
        public void SetInt(int id, int value) => SetFloat(id, value);
        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public void SetColor(int id, Color value) => m_values[id] = value;
        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public void SetTexture(int id, Texture value) => m_values[id] = value;

        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int id) => Shader.Read<float>(m_values, id);
        public Color GetColor(int id) => Shader.Read<Color>(m_values, id);
    }
}
