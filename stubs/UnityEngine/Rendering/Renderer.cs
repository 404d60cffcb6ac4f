// Stand-in for the Unity engine: the renderers. They keep their materials and settings and draw
// nothing; bounds come from the object's position and the mesh it shows.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    /// <summary>
    /// Renderers only hold materials and settings. Their bounds come from the transform and
    /// LocalBounds, which MeshRenderer takes from its MeshFilter's mesh and LineRenderer from its
    /// points, while the base Renderer gives an empty box.
    /// </summary>
    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];
        bool m_enabled = true;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        /// <summary>
        /// This is true whenever the renderer is enabled and active in the hierarchy, whereas Unity
        /// counts a renderer visible only when some camera renders it.
        /// </summary>
        public bool isVisible { get { return m_enabled && gameObject.activeInHierarchy; } }
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public int sortingOrder { get; set; }

        public Material sharedMaterial
        {
            get { return m_materials.Length > 0 ? m_materials[0] : null; }
            set
            {
                if (m_materials.Length == 0) m_materials = new Material[1];
                m_materials[0] = value;
            }
        }

        public Material[] sharedMaterials { get { return (Material[])m_materials.Clone(); } set { m_materials = (Material[])(value ?? new Material[0]).Clone(); } }

        /// <summary>The renderer's own copy of its first material, made on first use, as the engine does.</summary>
        public Material material
        {
            get
            {
                MakeOwnMaterials();
                return sharedMaterial;
            }
            set { sharedMaterial = value; m_ownMaterials = true; }
        }

        public Material[] materials
        {
            get
            {
                MakeOwnMaterials();
                return sharedMaterials;
            }
            set { sharedMaterials = value; m_ownMaterials = true; }
        }

        bool m_ownMaterials;

        void MakeOwnMaterials()
        {
            if (m_ownMaterials) return;
            m_ownMaterials = true;
            for (int i = 0; i < m_materials.Length; i++)
                if (m_materials[i] != null) m_materials[i] = new Material(m_materials[i]) { name = m_materials[i].name + " (Instance)" };
        }

        MaterialPropertyBlock m_block;

        /// <summary>
        /// The block is only stored and nothing here reads it back, whereas Unity applies it when
        /// drawing.
        /// </summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties) { m_block = properties; }

        protected virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.zero); } }

        /// <summary>The world-space box around the local bounds.</summary>
        public Bounds bounds
        {
            get
            {
                var lb = LocalBounds;
                var m = transform.localToWorldMatrix;
                var b = new Bounds(m.MultiplyPoint3x4(lb.center), Vector3.zero);
                var e = lb.extents;
                for (int i = 0; i < 8; i++)
                {
                    var corner = lb.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    b.Encapsulate(m.MultiplyPoint3x4(corner));
                }
                return b;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
        protected override Bounds LocalBounds
        {
            get
            {
                var f = GetComponent<MeshFilter>();
                return f != null && f.sharedMesh != null ? f.sharedMesh.bounds : base.LocalBounds;
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        Bounds? m_localBounds;

        public Mesh sharedMesh { get; set; }

        public Transform[] bones { get; set; } = new Transform[0];

        public Transform rootBone { get; set; }

        public Bounds localBounds
        {
            get { return m_localBounds ?? (sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero)); }
            set { m_localBounds = value; }
        }

        protected override Bounds LocalBounds { get { return localBounds; } }
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> m_positions = new List<Vector3>();

        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;

        public int positionCount
        {
            get { return m_positions.Count; }
            set
            {
                while (m_positions.Count < value) m_positions.Add(Vector3.zero);
                if (m_positions.Count > value) m_positions.RemoveRange(value, m_positions.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }

        public Vector3 GetPosition(int index) { return m_positions[index]; }

        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < positions.Length && i < m_positions.Count; i++) m_positions[i] = positions[i];
        }

        protected override Bounds LocalBounds
        {
            get
            {
                // The box covers the points only and not the line's width, which Unity's bounds
                // include.
                if (m_positions.Count == 0) return base.LocalBounds;
                var b = new Bounds(useWorldSpace ? transform.InverseTransformPoint(m_positions[0]) : m_positions[0], Vector3.zero);
                foreach (var p in m_positions) b.Encapsulate(useWorldSpace ? transform.InverseTransformPoint(p) : p);
                return b;
            }
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;

        /// <summary>Drops the trail drawn so far; the stand-in keeps no trail points.</summary>
        public void Clear() { }
    }

    public sealed class MaterialPropertyBlock
    {
        readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public bool isEmpty { get { return m_values.Count == 0; } }
        public void Clear() { m_values.Clear(); }

        public void SetFloat(string name, float value) { m_values[name] = value; }
        public void SetFloat(int nameID, float value) { m_values[Shader.IdToName(nameID) ?? nameID.ToString()] = value; }
        public float GetFloat(string name) { return m_values.TryGetValue(name, out var v) && v is float f ? f : 0f; }
        public void SetColor(string name, Color value) { m_values[name] = value; }
        public void SetColor(int nameID, Color value) { m_values[Shader.IdToName(nameID) ?? nameID.ToString()] = value; }
        public void SetVector(string name, Vector4 value) { m_values[name] = value; }
        public void SetTexture(string name, Texture value) { m_values[name] = value; }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
        TwoSided = 2,
        ShadowsOnly = 3
    }
}
