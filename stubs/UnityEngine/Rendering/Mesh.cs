// Stand-in for the Unity engine: Mesh (vertices and triangles, with bounds computed from the
// vertices; meshes can be combined) and MeshFilter, which holds the mesh of an object.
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

        Vector3[] m_normals = new Vector3[0];

        public Vector3[] normals { get { return (Vector3[])m_normals.Clone(); } set { m_normals = (Vector3[])(value ?? new Vector3[0]).Clone(); } }

        Color[] m_colors = new Color[0];

        public Color[] colors { get { return (Color[])m_colors.Clone(); } set { m_colors = (Color[])(value ?? new Color[0]).Clone(); } }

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

        /// <summary>Makes this mesh the union of the given meshes, each moved by its transform
        /// (mergeSubMeshes: one submesh; the stand-in keeps a single triangle list either way).</summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
        {
            var verts = new System.Collections.Generic.List<Vector3>();
            var tris = new System.Collections.Generic.List<int>();
            foreach (var ci in combine)
            {
                if (ci.mesh == null) continue;
                int start = verts.Count;
                // subMeshIndex is ignored and every triangle of each mesh is taken. Normals and
                // colors are dropped from the result, while Unity combines those vertex attributes
                // too.
                foreach (var v in ci.mesh.m_vertices) verts.Add(ci.transform.MultiplyPoint3x4(v));
                foreach (var t in ci.mesh.m_triangles) tris.Add(start + t);
            }
            m_vertices = verts.ToArray();
            m_triangles = tris.ToArray();
            RecalculateBounds();
        }

        public void Clear()
        {
            // Colors survive Clear in this stub, whereas Unity's Clear removes all vertex data.
            m_vertices = new Vector3[0];
            m_normals = new Vector3[0];
            m_triangles = new int[0];
            bounds = new Bounds(Vector3.zero, Vector3.zero);
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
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
                    // The copy leaves out the colors, unlike Unity's instance, which copies the
                    // whole mesh.
                    var copy = new Mesh { name = m_mesh.name + " Instance", vertices = m_mesh.vertices, normals = m_mesh.normals, triangles = m_mesh.triangles };
                    m_mesh = copy;
                }
                m_own = true;
                return m_mesh;
            }
            set { m_mesh = value; m_own = true; }
        }
    }
}
