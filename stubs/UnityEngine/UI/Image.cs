// Stand-in for the Unity engine: Image, a UI element showing a sprite (kept, not drawn).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        Sprite m_sprite;
        Type m_type;
        float m_fillAmount = 1f;

        public Sprite sprite { get { return m_sprite; } set { if (m_sprite == value) return; m_sprite = value; SetAllDirty(); } }
        public Type type { get { return m_type; } set { if (m_type == value) return; m_type = value; SetVerticesDirty(); } }
        public float fillAmount { get { return m_fillAmount; } set { float v = Mathf.Clamp01(value); if (m_fillAmount == v) return; m_fillAmount = v; SetVerticesDirty(); } }
    }
}
