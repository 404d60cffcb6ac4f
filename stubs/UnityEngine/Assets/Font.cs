// Stand-in for the Unity engine: Font, known by name and size (no glyphs are rasterized).
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }

        public int fontSize { get; set; } = 14;
        public bool dynamic { get { return true; } }
    }
}
