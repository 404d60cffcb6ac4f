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

        public enum FillMethod
        {
            Horizontal = 0,
            Vertical = 1,
            Radial90 = 2,
            Radial180 = 3,
            Radial360 = 4
        }

        Sprite m_sprite;
        Sprite m_overrideSprite;
        Type m_type;
        float m_fillAmount = 1f;

        public Sprite sprite { get { return m_sprite; } set { if (m_sprite == value) return; m_sprite = value; SetAllDirty(); } }
        public Sprite overrideSprite { get { return m_overrideSprite ?? m_sprite; } set { m_overrideSprite = value; SetAllDirty(); } }
        public Type type { get { return m_type; } set { if (m_type == value) return; m_type = value; SetVerticesDirty(); } }
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public bool preserveAspect { get; set; }
        public float fillAmount { get { return m_fillAmount; } set { float v = Mathf.Clamp01(value); if (m_fillAmount == v) return; m_fillAmount = v; SetVerticesDirty(); } }

        /// <summary>Sizes the rectangle to the sprite's size in pixels.</summary>
        public void SetNativeSize()
        {
            var s = overrideSprite;
            if (s == null || rectTransform == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = s.rect.size;
        }
    }
}
