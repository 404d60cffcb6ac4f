// Stand-in for the Unity engine: TextGenerator, which lays a string out in a rectangle. The stand-in
// has no font rasterizer: a glyph is fontSize wide for wide (CJK) characters and half of it
// otherwise, lines are fontSize * lineSpacing high. Each character of the string gets four vertices
// (rich-text tags zero wide), lines wrap at the width and are cut at the height as the settings say.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public enum HorizontalWrapMode
    {
        Wrap = 0,
        Overflow = 1
    }

    public enum VerticalWrapMode
    {
        Truncate = 0,
        Overflow = 1
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        public bool resizeTextForBestFit;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        public Vector2 generationExtents;
        public Vector2 pivot;
    }

    public struct UICharInfo
    {
        public Vector2 cursorPos;
        public float charWidth;
    }

    public struct UILineInfo
    {
        public int startCharIdx;
        public int height;
        public float topY;
    }

    public sealed class TextGenerator
    {
        readonly List<UIVertex> m_verts = new List<UIVertex>();
        readonly List<UICharInfo> m_characters = new List<UICharInfo>();
        readonly List<UILineInfo> m_lines = new List<UILineInfo>();
        float m_width;
        float m_height;

        public IList<UIVertex> verts { get { return m_verts; } }
        public IList<UICharInfo> characters { get { return m_characters; } }
        public IList<UILineInfo> lines { get { return m_lines; } }
        public int vertexCount { get { return m_verts.Count; } }
        public int characterCount { get { return m_characters.Count; } }
        public int lineCount { get { return m_lines.Count; } }

        /// <summary>The characters that fall in the lines shown (all of them when nothing is cut).</summary>
        public int characterCountVisible { get; private set; }

        static bool IsWide(char c) { return c >= 0x1100 && (c <= 0x115F || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3) || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60) || (c >= 0xFFE0 && c <= 0xFFE6)); }

        static float Advance(char c, int fontSize)
        {
            if (c == '\n') return 0f;
            return IsWide(c) ? fontSize : fontSize * 0.5f;
        }

        /// <summary>Marks the characters inside rich-text tags (&lt;b&gt;, &lt;color=...&gt;, ...), which take no room.</summary>
        static bool[] TagMask(string s, bool richText)
        {
            var mask = new bool[s.Length];
            if (!richText) return mask;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '<') continue;
                int end = s.IndexOf('>', i);
                if (end < 0) break;
                string tag = s.Substring(i + 1, end - i - 1).TrimStart('/');
                int eq = tag.IndexOf('=');
                string tagName = (eq >= 0 ? tag.Substring(0, eq) : tag).Trim();
                // This stub hides any tag with one of these names, whatever its value or pairing.
                // Unity hides a tag only when it parses and is closed, and a quad tag takes room
                // there as an image.
                if (tagName == "b" || tagName == "i" || tagName == "color" || tagName == "size" || tagName == "material" || tagName == "quad")
                {
                    for (int k = i; k <= end; k++) mask[k] = true;
                    i = end;
                }
            }
            return mask;
        }

        /// <summary>
        /// Unity's Populate returns false when generation fails, as with no font, and skips the
        /// work when string and settings match the last call; this stub always rebuilds and returns
        /// true.
        /// </summary>
        public bool Populate(string str, TextGenerationSettings settings)
        {
            m_verts.Clear();
            m_characters.Clear();
            m_lines.Clear();
            str = str ?? "";
            int fontSize = settings.fontSize > 0 ? settings.fontSize : 14;
            float lineHeight = fontSize * (settings.lineSpacing > 0f ? settings.lineSpacing : 1f);
            float maxWidth = settings.generationExtents.x;
            bool wrap = settings.horizontalOverflow == HorizontalWrapMode.Wrap && maxWidth > 0f;
            var tags = TagMask(str, settings.richText);

            // Break the string into lines: [start, end) index ranges.
            var lineRanges = new List<KeyValuePair<int, int>>();
            var lineWidths = new List<float>();
            int lineStart = 0;
            float x = 0f;
            int lastSpace = -1;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (c == '\n')
                {
                    lineRanges.Add(new KeyValuePair<int, int>(lineStart, i + 1));
                    lineWidths.Add(x);
                    lineStart = i + 1;
                    x = 0f;
                    lastSpace = -1;
                    continue;
                }
                float adv = tags[i] ? 0f : Advance(c, fontSize);
                if (wrap && x + adv > maxWidth && i > lineStart)
                {
                    int breakAt = lastSpace > lineStart ? lastSpace + 1 : i;
                    float w = 0f;
                    for (int k = lineStart; k < breakAt; k++) w += tags[k] ? 0f : Advance(str[k], fontSize);
                    lineRanges.Add(new KeyValuePair<int, int>(lineStart, breakAt));
                    lineWidths.Add(w);
                    lineStart = breakAt;
                    x = 0f;
                    for (int k = lineStart; k < i; k++) x += tags[k] ? 0f : Advance(str[k], fontSize);
                    lastSpace = -1;
                }
                if (c == ' ') lastSpace = i;
                x += adv;
            }
            lineRanges.Add(new KeyValuePair<int, int>(lineStart, str.Length));
            lineWidths.Add(x);

            int shownLines = lineRanges.Count;
            if (settings.verticalOverflow == VerticalWrapMode.Truncate && settings.generationExtents.y > 0f)
                shownLines = Mathf.Min(shownLines, Mathf.Max(0, Mathf.FloorToInt(settings.generationExtents.y / lineHeight + 0.001f)));

            m_width = 0f;
            foreach (var w in lineWidths) m_width = Mathf.Max(m_width, w);
            m_height = lineRanges.Count * lineHeight;

            int anchor = (int)settings.textAnchor;
            float hAlign = (anchor % 3) * 0.5f;
            float vAlign = (anchor / 3) * 0.5f;
            var ext = settings.generationExtents;
            float left = -settings.pivot.x * ext.x;
            float top = (1f - settings.pivot.y) * ext.y;
            float blockHeight = shownLines * lineHeight;
            float y0 = top - (ext.y - blockHeight) * vAlign;

            Color32 color = settings.color;
            characterCountVisible = 0;
            for (int l = 0; l < lineRanges.Count; l++)
            {
                var range = lineRanges[l];
                float lineTop = y0 - l * lineHeight;
                float cx = left + (ext.x - lineWidths[l]) * hAlign;
                m_lines.Add(new UILineInfo { startCharIdx = range.Key, height = (int)lineHeight, topY = lineTop });
                for (int i = range.Key; i < range.Value; i++)
                {
                    float adv = tags[i] ? 0f : Advance(str[i], fontSize);
                    m_characters.Add(new UICharInfo { cursorPos = new Vector2(cx, lineTop), charWidth = adv });
                    var v = UIVertex.simpleVert;
                    v.color = color;
                    v.position = new Vector3(cx, lineTop); m_verts.Add(v);
                    v.position = new Vector3(cx + adv, lineTop); m_verts.Add(v);
                    v.position = new Vector3(cx + adv, lineTop - lineHeight); m_verts.Add(v);
                    v.position = new Vector3(cx, lineTop - lineHeight); m_verts.Add(v);
                    cx += adv;
                    if (l < shownLines) characterCountVisible++;
                }
            }
            return true;
        }

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            settings.horizontalOverflow = HorizontalWrapMode.Overflow;
            // Unity also sets verticalOverflow to Overflow and returns the measured glyph bounds;
            // this stub zeroes the extents, which turns truncation off, and returns the widest
            // line.
            settings.generationExtents = Vector2.zero;
            Populate(str, settings);
            return m_width;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            settings.verticalOverflow = VerticalWrapMode.Overflow;
            // Unity returns the height of the measured glyph bounds; this stub returns the line
            // count times the line height.
            Populate(str, settings);
            return m_height;
        }
    }
}
