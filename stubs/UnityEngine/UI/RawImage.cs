// Stand-in for the Unity engine: RawImage, a UI element showing a texture (kept, not drawn).
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        Texture m_texture;
        Rect m_uvRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture { get { return m_texture; } set { if (m_texture == value) return; m_texture = value; SetAllDirty(); } }
        public Rect uvRect { get { return m_uvRect; } set { if (m_uvRect == value) return; m_uvRect = value; SetVerticesDirty(); } }
    }
}
