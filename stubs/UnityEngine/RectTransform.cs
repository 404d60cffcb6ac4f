// Stand-in for the Unity engine: RectTransform, the transform of a UI element: a rectangle placed by
// anchors (fractions of the parent's rectangle), a pivot, an anchored position and a size delta.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 m_anchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_anchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_sizeDelta = new Vector2(100f, 100f);
        Vector2 m_pivot = new Vector2(0.5f, 0.5f);

        Rect ParentRect
        {
            get
            {
                var p = parent as RectTransform;
                return p == null ? new Rect(0f, 0f, 0f, 0f) : p.rect;
            }
        }

        /// <summary>The point in the parent's local space that the anchored position is measured from.</summary>
        Vector2 AnchorReference
        {
            get
            {
                var p = ParentRect;
                var anchor = m_anchorMin + Vector2.Scale(m_anchorMax - m_anchorMin, m_pivot);
                return p.min + Vector2.Scale(p.size, anchor);
            }
        }

        public Rect rect
        {
            get
            {
                var size = Vector2.Scale(ParentRect.size, m_anchorMax - m_anchorMin) + m_sizeDelta;
                return new Rect(-m_pivot.x * size.x, -m_pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 anchorMin { get { return m_anchorMin; } set { var pos = anchoredPosition; m_anchorMin = value; anchoredPosition = pos; } }
        public Vector2 anchorMax { get { return m_anchorMax; } set { var pos = anchoredPosition; m_anchorMax = value; anchoredPosition = pos; } }
        public Vector2 sizeDelta { get { return m_sizeDelta; } set { m_sizeDelta = value; } }

        /// <summary>Moving the pivot keeps the anchored position, so the rectangle moves around it.</summary>
        public Vector2 pivot { get { return m_pivot; } set { var pos = anchoredPosition; m_pivot = value; anchoredPosition = pos; } }

        public Vector2 anchoredPosition
        {
            get
            {
                var lp = localPosition;
                return new Vector2(lp.x, lp.y) - AnchorReference;
            }
            set
            {
                var r = AnchorReference;
                localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z);
            }
        }

        public Vector3 anchoredPosition3D
        {
            get
            {
                var a = anchoredPosition;
                return new Vector3(a.x, a.y, localPosition.z);
            }
            set
            {
                anchoredPosition = new Vector2(value.x, value.y);
                var lp = localPosition;
                localPosition = new Vector3(lp.x, lp.y, value.z);
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(m_sizeDelta, m_pivot); }
            set
            {
                var offset = value - offsetMin;
                m_sizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - m_pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_sizeDelta, Vector2.one - m_pivot); }
            set
            {
                var offset = value - offsetMax;
                m_sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, m_pivot);
            }
        }

        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            var d = m_sizeDelta;
            d[i] = size - ParentRect.size[i] * (m_anchorMax[i] - m_anchorMin[i]);
            m_sizeDelta = d;
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            var r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }

        internal override void CopyTo(Transform other)
        {
            base.CopyTo(other);
            if (other is RectTransform r)
            {
                r.m_anchorMin = m_anchorMin;
                r.m_anchorMax = m_anchorMax;
                r.m_sizeDelta = m_sizeDelta;
                r.m_pivot = m_pivot;
            }
        }
    }
}
