// Stand-in for the Unity engine: the layout groups, which place the active children of a
// RectTransform in a row, a column or a grid. A layout is computed when it is rebuilt
// (LayoutRebuilder) and when the group is enabled.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// The groups only outline the engine's layout. Each child has one preferred size, with no
    /// minimum or flexible sizes, no child scale and no reversed order. A layout runs at once, on
    /// enable or through ForceRebuildLayoutImmediate, where the engine marks the group dirty and
    /// lays it out in the canvas rebuild.
    /// </summary>
    [System.Serializable]
    public class RectOffset
    {
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }

        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
        public TextAnchor childAlignment { get; set; } = TextAnchor.UpperLeft;

        protected RectTransform rectTransform { get { return transform as RectTransform; } }

        protected List<RectTransform> rectChildren
        {
            get
            {
                var res = new List<RectTransform>();
                foreach (Transform t in transform)
                {
                    if (!(t is RectTransform rt) || !t.gameObject.activeInHierarchy) continue;
                    var le = t.GetComponent<LayoutElement>();
                    if (le != null && le.ignoreLayout) continue;
                    res.Add(rt);
                }
                return res;
            }
        }

        /// <summary>
        /// The engine takes the largest preferred size among a child's layout components of highest
        /// priority. This stub takes an enabled LayoutElement's value if it is 0 or more, else an
        /// enabled Text's preferred size, else the child's current size.
        /// </summary>
        internal static float PreferredSize(RectTransform child, int axis)
        {
            var le = child.GetComponent<LayoutElement>();
            if (le != null && le.enabled)
            {
                float p = axis == 0 ? le.preferredWidth : le.preferredHeight;
                if (p >= 0f) return p;
            }
            var text = child.GetComponent<Text>();
            if (text != null && text.enabled) return axis == 0 ? text.preferredWidth : text.preferredHeight;
            return child.rect.size[axis];
        }

        /// <summary>Places a child at pos (from the top-left inner corner) with a size along one axis.</summary>
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null) return;
            rect.anchorMin = new Vector2(axis == 0 ? 0f : rect.anchorMin.x, axis == 1 ? 1f : rect.anchorMin.y);
            rect.anchorMax = new Vector2(axis == 0 ? 0f : rect.anchorMax.x, axis == 1 ? 1f : rect.anchorMax.y);
            var sd = rect.sizeDelta;
            sd[axis] = size;
            rect.sizeDelta = sd;
            var ap = rect.anchoredPosition;
            ap[axis] = axis == 0 ? pos + size * rect.pivot[axis] : -pos - size * (1f - rect.pivot[axis]);
            rect.anchoredPosition = ap;
        }

        protected float GetAlignmentOnAxis(int axis)
        {
            int a = (int)childAlignment;
            return axis == 0 ? (a % 3) * 0.5f : (a / 3) * 0.5f;
        }

        public abstract void SetLayout();

        protected override void OnEnable()
        {
            base.OnEnable();
            SetLayout();
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childForceExpandHeight { get; set; } = true;
        public bool childControlWidth { get; set; } = true;
        public bool childControlHeight { get; set; } = true;

        protected void Layout(int axis)
        {
            var rt = rectTransform;
            if (rt == null) return;
            var children = rectChildren;
            var size = rt.rect.size;
            int other = 1 - axis;
            float inner = size[axis] - (axis == 0 ? padding.horizontal : padding.vertical);
            float innerOther = size[other] - (other == 0 ? padding.horizontal : padding.vertical);
            bool control = axis == 0 ? childControlWidth : childControlHeight;
            bool controlOther = other == 0 ? childControlWidth : childControlHeight;
            bool expand = axis == 0 ? childForceExpandWidth : childForceExpandHeight;
            bool expandOther = other == 0 ? childForceExpandWidth : childForceExpandHeight;

            var sizes = new List<float>();
            float total = 0f;
            foreach (var c in children)
            {
                float s = control ? PreferredSize(c, axis) : c.rect.size[axis];
                sizes.Add(s);
                total += s;
            }
            total += spacing * Mathf.Max(0, children.Count - 1);
            float extra = inner - total;
            // Extra space is split in equal shares only when the group controls the size. The
            // engine splits it by flexible size, and when sizes are not controlled it spreads the
            // children over the space instead.
            if (expand && control && extra > 0f && children.Count > 0)
            {
                for (int i = 0; i < sizes.Count; i++) sizes[i] += extra / children.Count;
                total = inner;
            }
            float pos = (axis == 0 ? padding.left : padding.top) + Mathf.Max(0f, inner - total) * GetAlignmentOnAxis(axis);
            for (int i = 0; i < children.Count; i++)
            {
                var c = children[i];
                SetChildAlongAxis(c, axis, pos, sizes[i]);
                float so = controlOther ? (expandOther ? innerOther : Mathf.Min(innerOther, PreferredSize(c, other))) : c.rect.size[other];
                float po = (other == 0 ? padding.left : padding.top) + (innerOther - so) * GetAlignmentOnAxis(other);
                SetChildAlongAxis(c, other, po, so);
                pos += sizes[i] + spacing;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void SetLayout() { Layout(0); }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void SetLayout() { Layout(1); }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }

        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; } = Vector2.zero;
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;

        public override void SetLayout()
        {
            var rt = rectTransform;
            if (rt == null) return;
            var children = rectChildren;
            var size = rt.rect.size;
            int columns;
            if (constraint == Constraint.FixedColumnCount) columns = Mathf.Max(1, constraintCount);
            else if (constraint == Constraint.FixedRowCount) columns = Mathf.Max(1, Mathf.CeilToInt(children.Count / (float)Mathf.Max(1, constraintCount)));
            else columns = Mathf.Max(1, Mathf.FloorToInt((size.x - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
            // Cells always start at the top-left corner and run row by row, ignoring
            // childAlignment and having no start corner or start axis, which the engine honors.
            for (int i = 0; i < children.Count; i++)
            {
                int col = i % columns, row = i / columns;
                SetChildAlongAxis(children[i], 0, padding.left + col * (cellSize.x + spacing.x), cellSize.x);
                SetChildAlongAxis(children[i], 1, padding.top + row * (cellSize.y + spacing.y), cellSize.y);
            }
        }
    }

    public class LayoutElement : UIBehaviour
    {
        public bool ignoreLayout { get; set; }
        public float preferredWidth { get; set; } = -1f;
        public float preferredHeight { get; set; } = -1f;
    }

    public static class LayoutRebuilder
    {
        /// <summary>Lays out the groups in the tree under the given rectangle, the innermost first.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null) return;
            Rebuild(layoutRoot);
        }

        static void Rebuild(Transform t)
        {
            foreach (Transform child in t) Rebuild(child);
            foreach (var g in t.GetComponents<LayoutGroup>()) if (g.isActiveAndEnabled) g.SetLayout();
        }
    }
}
