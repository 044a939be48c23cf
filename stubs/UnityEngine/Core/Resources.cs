// Stand-in for Unity's Resources and TextAsset (engine stand-in: no assets ship, so Load finds nothing; text assets are made in code).
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly string m_text;

        public TextAsset(string text)
        {
            m_text = text;
        }

        public string text { get { return m_text; } }
    }
}
