using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Draws a polygon mesh of the starfield map on the canvas, the starfields' colour blocks or
    /// their border lines. The vertices are in map coordinates; DoTransform places the whole mesh
    /// for the map's scale and centre, so a map point p is drawn at (p - centre) * scale like the
    /// solar system points.
    /// </summary>
    public class StarfieldBlockPolygonController : MaskableGraphic
    {
        private RectTransform m_panelTrans;
        private Vector2[] m_vertices = new Vector2[0];
        private int[] m_triangles = new int[0];
        private Color[] m_colors = new Color[0];

        /// <summary>
        /// Keeps the mesh: vertices, triangle indices (three a triangle) and vertex colours. A
        /// vertex without a colour takes the graphic's colour.
        /// </summary>
        public void InitPolygonMeshInfo(RectTransform panelTrans, Vector2[] vertices, int[] triangles, Color[] colors)
        {
            m_panelTrans = panelTrans;
            m_vertices = vertices ?? new Vector2[0];
            m_triangles = triangles ?? new int[0];
            m_colors = colors ?? new Color[0];
            SetVerticesDirty();
        }

        public void DoTransform(float scale, Vector2 centerPos)
        {
            transform.localScale = Vector3.one * scale;
            transform.localPosition = -centerPos * scale;
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            UIVertex vertex = UIVertex.simpleVert;
            for (int i = 0; i < m_vertices.Length; i++)
            {
                vertex.position = m_vertices[i];
                vertex.color = i < m_colors.Length ? m_colors[i] : color;
                vh.AddVert(vertex);
            }
            for (int i = 0; i + 2 < m_triangles.Length; i += 3)
            {
                vh.AddTriangle(m_triangles[i], m_triangles[i + 1], m_triangles[i + 2]);
            }
        }
    }
}
