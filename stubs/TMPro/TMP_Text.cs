// Stand-in for TextMesh Pro: TMP_Text/TextMeshProUGUI hold their text and style (a Graphic, so colour and material too); TMP_FontAsset is a plain asset.
namespace TMPro
{
    public enum FontStyles { Normal = 0 }

    public abstract class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text { get; set; } = "";
        public bool richText { get; set; } = true;
        public FontStyles fontStyle { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_FontAsset : UnityEngine.ScriptableObject { }
}
