// Stand-in for the Unity engine: Graphic, a UI element that builds a mesh (colored, on a
// RectTransform). Marking it dirty has it rebuilt at the end of the frame; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] protected Material m_Material;
        bool m_raycastTarget = true;
        [System.NonSerialized] RectTransform m_rectTransform;
        readonly VertexHelper m_vertexHelper = new VertexHelper();

        public virtual Color color
        {
            get { return m_Color; }
            set
            {
                if (m_Color == value) return;
                m_Color = value;
                SetVerticesDirty();
            }
        }

        static Material s_defaultGraphicMaterial;

        /// <summary>The material a graphic draws with when none is set, one shared by all, as the engine's.</summary>
        public virtual Material defaultMaterial
        {
            get { return s_defaultGraphicMaterial ?? (s_defaultGraphicMaterial = new Material((Shader)null) { name = "Default UI Material" }); }
        }

        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set
            {
                if (m_Material == value) return;
                m_Material = value;
                SetMaterialDirty();
            }
        }

        public virtual bool raycastTarget { get { return m_raycastTarget; } set { m_raycastTarget = value; } }

        public RectTransform rectTransform
        {
            get
            {
                if (ReferenceEquals(m_rectTransform, null)) m_rectTransform = transform as RectTransform;
                return m_rectTransform;
            }
        }

        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

        /// <summary>
        /// The rectangle to draw in, in local space. Nothing is rasterized, so no pixel snapping
        /// moves its edges: it is the RectTransform's rect.
        /// </summary>
        public Rect GetPixelAdjustedRect()
        {
            return rectTransform == null ? new Rect(0f, 0f, 0f, 0f) : rectTransform.rect;
        }

        /// <summary>The mesh that the last rebuild made.</summary>
        internal VertexHelper Mesh { get { return m_vertexHelper; } }

        public virtual void SetAllDirty()
        {
            SetLayoutDirty();
            SetVerticesDirty();
            SetMaterialDirty();
        }

        public virtual void SetLayoutDirty() { CanvasUpdateRegistry.RegisterGraphicForRebuild(this); }

        public virtual void SetVerticesDirty() { CanvasUpdateRegistry.RegisterGraphicForRebuild(this); }

        public virtual void SetMaterialDirty() { CanvasUpdateRegistry.RegisterGraphicForRebuild(this); }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetAllDirty();
        }

        /// <summary>Builds the mesh again: OnPopulateMesh, then the mesh modifiers on the object.</summary>
        internal void Rebuild()
        {
            m_vertexHelper.Clear();
            OnPopulateMesh(m_vertexHelper);
            foreach (var m in GetComponents<IMeshModifier>()) m.ModifyMesh(m_vertexHelper);
        }

        /// <summary>A quad over the rectangle in the graphic's color.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            var r = rectTransform == null ? new Rect(0f, 0f, 0f, 0f) : rectTransform.rect;
            Color32 c = color;
            vh.Clear();
            var v = UIVertex.simpleVert;
            v.color = c;
            v.position = new Vector3(r.xMin, r.yMin); v.uv0 = new Vector2(0f, 0f); vh.AddVert(v);
            v.position = new Vector3(r.xMin, r.yMax); v.uv0 = new Vector2(0f, 1f); vh.AddVert(v);
            v.position = new Vector3(r.xMax, r.yMax); v.uv0 = new Vector2(1f, 1f); vh.AddVert(v);
            v.position = new Vector3(r.xMax, r.yMin); v.uv0 = new Vector2(1f, 0f); vh.AddVert(v);
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }
    }

    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper verts);
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
