// Stand-in for Unity's legacy GUIElement, GUIText and GUITexture (screen texts and images as plain data; nothing is drawn).
namespace UnityEngine
{
    public class GUIElement : Behaviour
    {
    }

    public sealed class GUIText : GUIElement
    {
        Material m_Material;

        public string text { get; set; }
        public Font font { get; set; }
        public Vector2 pixelOffset { get; set; }

        public Material material
        {
            get
            {
                if (m_Material == null)
                    m_Material = new Material(Shader.Find("GUI/Text Shader"));
                return m_Material;
            }
            set { m_Material = value; }
        }
    }

    public sealed class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset { get; set; }
    }
}
