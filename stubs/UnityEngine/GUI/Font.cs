// Stand-in for Unity's Font (a named placeholder asset: no glyphs are loaded).
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font(string name) { this.name = name; }
    }
}
