// Stand-in for the Unity engine: Mesh (vertices and triangles, with bounds computed from the
// vertices) and MeshFilter, which holds the mesh of an object.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_vertices = new Vector3[0];
        int[] m_triangles = new int[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])m_vertices.Clone(); }
            set { m_vertices = (Vector3[])(value ?? new Vector3[0]).Clone(); RecalculateBounds(); }
        }

        public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = (int[])(value ?? new int[0]).Clone(); } }

        public int vertexCount { get { return m_vertices.Length; } }

        public Bounds bounds { get; set; }

        public void RecalculateBounds()
        {
            if (m_vertices.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            var b = new Bounds(m_vertices[0], Vector3.zero);
            foreach (var v in m_vertices) b.Encapsulate(v);
            bounds = b;
        }

        public void Clear()
        {
            m_vertices = new Vector3[0];
            m_triangles = new int[0];
            bounds = new Bounds(Vector3.zero, Vector3.zero);
        }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_mesh;
        bool m_own;

        public Mesh sharedMesh { get { return m_mesh; } set { m_mesh = value; m_own = false; } }

        /// <summary>The filter's own copy of its mesh, made on first use.</summary>
        public Mesh mesh
        {
            get
            {
                if (m_mesh != null && !m_own)
                {
                    var copy = new Mesh { name = m_mesh.name + " Instance", vertices = m_mesh.vertices, triangles = m_mesh.triangles };
                    m_mesh = copy;
                }
                m_own = true;
                return m_mesh;
            }
            set { m_mesh = value; m_own = true; }
        }
    }
}
