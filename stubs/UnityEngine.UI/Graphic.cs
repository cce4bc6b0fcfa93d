// Stand-in for Unity's UI Graphic, Image, RawImage and GraphicRaycaster: colour, material, sprite, fill and texture are held, nothing is drawn.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        private static Material s_defaultGraphicMaterial;
        private Material m_material;

        public static Material defaultGraphicMaterial
        {
            get
            {
                if (!s_defaultGraphicMaterial)
                    s_defaultGraphicMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
                return s_defaultGraphicMaterial;
            }
        }

        public Color color { get; set; } = Color.white;

        public Material material
        {
            get => m_material != null ? m_material : defaultGraphicMaterial;
            set => m_material = value;
        }
    }

    public class Image : Graphic
    {
        private float m_fillAmount = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get => m_fillAmount; set => m_fillAmount = Mathf.Clamp01(value); }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    /// <summary>
    /// Does no raycasting, unlike Unity's GraphicRaycaster, which hit-tests Graphics under the
    /// pointer for the EventSystem.
    /// </summary>
    public class GraphicRaycaster : MonoBehaviour { }
}
