// Stand-in for Unity's Renderer, MeshRenderer and RenderSettings: material slots, copied per renderer on first .material access.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];

        public Material sharedMaterial
        {
            get => m_materials.Length > 0 ? m_materials[0] : null;
            set => material = value;
        }

        /// <summary>
        /// sharedMaterials and materials can only be read here, whereas Unity lets both be
        /// assigned.
        /// </summary>
        public Material[] sharedMaterials => (Material[])m_materials.Clone();

        public Material material
        {
            get => m_materials.Length > 0 ? Own(0) : null;
            set
            {
                var slots = m_materials.Length > 0 ? (Material[])m_materials.Clone() : new Material[1];
                slots[0] = value;
                m_materials = slots;
            }
        }

        public Material[] materials
        {
            get { for (int i = 0; i < m_materials.Length; i++) Own(i); return (Material[])m_materials.Clone(); }
        }

        Material Own(int i)
        {
            var m = m_materials[i];
            if (m != null && m.m_owner != this)
            {
                m_materials = (Material[])m_materials.Clone();
                m_materials[i] = m = new Material(m) { name = m.name + " (Instance)", m_owner = this };
            }
            return m;
        }
    }

    public class MeshRenderer : Renderer { }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }
}
