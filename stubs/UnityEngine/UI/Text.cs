// Stand-in for the Unity engine: Text, a UI label. Its string and settings are kept; its layout is
// computed by the stand-in TextGenerator (for preferred sizes and the characters shown).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;
        Font m_font;
        int m_fontSize = 14;
        FontStyle m_fontStyle;
        TextAnchor m_alignment;
        float m_lineSpacing = 1f;
        bool m_richText = true;
        HorizontalWrapMode m_horizontalOverflow;
        VerticalWrapMode m_verticalOverflow;
        TextGenerator m_generator;
        TextGenerator m_generatorForLayout;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(m_Text)) return;
                    m_Text = "";
                    SetVerticesDirty();
                }
                else if (m_Text != value)
                {
                    m_Text = value;
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
            }
        }

        public Font font { get { return m_font; } set { if (m_font == value) return; m_font = value; SetAllDirty(); } }
        public int fontSize { get { return m_fontSize; } set { if (m_fontSize == value) return; m_fontSize = value; SetAllDirty(); } }
        public FontStyle fontStyle { get { return m_fontStyle; } set { if (m_fontStyle == value) return; m_fontStyle = value; SetAllDirty(); } }
        public TextAnchor alignment { get { return m_alignment; } set { if (m_alignment == value) return; m_alignment = value; SetAllDirty(); } }
        public float lineSpacing { get { return m_lineSpacing; } set { if (m_lineSpacing == value) return; m_lineSpacing = value; SetAllDirty(); } }
        public bool supportRichText { get { return m_richText; } set { if (m_richText == value) return; m_richText = value; SetAllDirty(); } }
        public HorizontalWrapMode horizontalOverflow { get { return m_horizontalOverflow; } set { if (m_horizontalOverflow == value) return; m_horizontalOverflow = value; SetAllDirty(); } }
        public VerticalWrapMode verticalOverflow { get { return m_verticalOverflow; } set { if (m_verticalOverflow == value) return; m_verticalOverflow = value; SetAllDirty(); } }

        /// <summary>The layout of the text in its rectangle, as last built.</summary>
        public TextGenerator cachedTextGenerator
        {
            get
            {
                if (m_generator == null)
                {
                    m_generator = new TextGenerator();
                    // Unity's cached generator stays empty until the mesh is built; this stub lays
                    // the text out in the rect as soon as the generator is made.
                    if (rectTransform != null) m_generator.Populate(text, GetGenerationSettings(rectTransform.rect.size));
                }
                return m_generator;
            }
        }

        public TextGenerator cachedTextGeneratorForLayout { get { return m_generatorForLayout ?? (m_generatorForLayout = new TextGenerator()); } }

        /// <summary>
        /// Unity divides both preferred sizes by pixelsPerUnit and takes the width from the
        /// pixel-adjusted rect; this stub does neither.
        /// </summary>
        public virtual float preferredWidth
        {
            get { return cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero)); }
        }

        public virtual float preferredHeight
        {
            get
            {
                var width = rectTransform == null ? 0f : rectTransform.rect.size.x;
                return cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, GetGenerationSettings(new Vector2(width, 0f)));
            }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            // Unity passes pixelsPerUnit as scaleFactor; this stub fixes it at 1.
            return new TextGenerationSettings
            {
                generationExtents = extents,
                font = m_font,
                fontSize = m_fontSize,
                fontStyle = m_fontStyle,
                lineSpacing = m_lineSpacing,
                richText = m_richText,
                textAnchor = m_alignment,
                color = color,
                scaleFactor = 1f,
                horizontalOverflow = m_horizontalOverflow,
                verticalOverflow = m_verticalOverflow,
                pivot = rectTransform == null ? new Vector2(0.5f, 0.5f) : rectTransform.pivot
            };
        }

        /// <summary>Lays the text out in the rectangle and takes its vertices.</summary>
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            // Unity builds no mesh without a font and scales the quads by pixels per unit; this
            // stub does neither.
            toFill.Clear();
            if (m_generator == null) m_generator = new TextGenerator();
            m_generator.Populate(text, GetGenerationSettings(rectTransform == null ? Vector2.zero : rectTransform.rect.size));
            var verts = m_generator.verts;
            for (int i = 0; i + 3 < verts.Count; i += 4)
            {
                toFill.AddUIVertexQuad(new[] { verts[i], verts[i + 1], verts[i + 2], verts[i + 3] });
            }
        }
    }
}
