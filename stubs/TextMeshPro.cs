// Stand-in for TextMeshPro: a UI text.
namespace TMPro {
    public enum TextAlignmentOptions { Center }

    public class TextMeshProUGUI : UnityEngine.UI.Graphic {
        public string text;
        public TextAlignmentOptions alignment;
    }
}
