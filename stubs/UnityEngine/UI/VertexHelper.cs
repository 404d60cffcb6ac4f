// Stand-in for the Unity engine: VertexHelper, the vertices and triangles a Graphic builds its mesh from.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        readonly List<UIVertex> m_verts = new List<UIVertex>();
        readonly List<int> m_indices = new List<int>();

        public int currentVertCount { get { return m_verts.Count; } }

        public void Clear()
        {
            m_verts.Clear();
            m_indices.Clear();
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_verts[i]; }

        public void AddVert(UIVertex v) { m_verts.Add(v); }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            m_indices.Add(idx0);
            m_indices.Add(idx1);
            m_indices.Add(idx2);
        }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = currentVertCount;
            for (int i = 0; i < 4; i++) AddVert(verts[i]);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }
    }
}
