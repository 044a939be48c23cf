// Stand-in for Unity's GUIContent (what an IMGUI control shows: text and/or image), plain data.
namespace UnityEngine
{
    public class GUIContent
    {
        public string text;
        public Texture image;

        public GUIContent() { text = ""; }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { text = ""; this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
    }
}
