// Stand-in for the Unity engine: colliders and ray casts against them. Box and sphere colliders and
// a mesh collider (by its mesh's bounds) are hit-tested; there is no simulation.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Rays are hit-tested against each collider's local box, so sphere, capsule and mesh colliders
    /// are struck as their boxes, whereas Unity tests their true shapes. Physics.Raycast takes no
    /// layer mask and walks every collider found in the scene.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The collider's box in its own space.</summary>
        internal abstract Bounds LocalBox { get; }

        public Bounds bounds
        {
            get
            {
                var lb = LocalBox;
                var m = transform.localToWorldMatrix;
                var b = new Bounds(m.MultiplyPoint3x4(lb.center), Vector3.zero);
                var e = lb.extents;
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(m.MultiplyPoint3x4(lb.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }

        /// <summary>Casts a ray against this collider alone (in its own space, so rotation and scale count).</summary>
        public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!enabled || !gameObject.activeInHierarchy) return false;
            var toLocal = transform.worldToLocalMatrix;
            var o = toLocal.MultiplyPoint3x4(ray.origin);
            var d = toLocal.MultiplyVector(ray.direction);
            var box = LocalBox;
            var min = box.min;
            var max = box.max;
            // When the ray starts inside the box, tMin stays 0, so the hit is reported at the
            // origin with a zero normal; Unity's ray casts report no hit on a collider they start
            // inside.
            float tMin = 0f, tMax = float.MaxValue;
            int hitAxis = -1;
            float hitSign = 0f;
            for (int a = 0; a < 3; a++)
            {
                if (Mathf.Abs(d[a]) < 1e-9f)
                {
                    if (o[a] < min[a] || o[a] > max[a]) return false;
                    continue;
                }
                float t1 = (min[a] - o[a]) / d[a], t2 = (max[a] - o[a]) / d[a];
                float sign = -1f;
                if (t1 > t2) { var tmp = t1; t1 = t2; t2 = tmp; sign = 1f; }
                if (t1 > tMin) { tMin = t1; hitAxis = a; hitSign = sign; }
                tMax = Mathf.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            var localPoint = o + d * tMin;
            var world = transform.localToWorldMatrix.MultiplyPoint3x4(localPoint);
            float dist = Vector3.Distance(ray.origin, world);
            if (dist > maxDistance) return false;
            var n = Vector3.zero;
            if (hitAxis >= 0) n[hitAxis] = hitSign;
            hitInfo = new RaycastHit { point = world, distance = dist, collider = this, normal = transform.TransformDirection(n).normalized };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds LocalBox { get { return new Bounds(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Bounds LocalBox { get { return new Bounds(center, Vector3.one * radius * 2f); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        // 0, 1, 2: the axis the capsule's height runs along (x, y, z).
        public int direction { get; set; } = 1;
        internal override Bounds LocalBox
        {
            get
            {
                var d = radius * 2f;
                var h = Mathf.Max(height, d);
                return new Bounds(center, new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d));
            }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        internal override Bounds LocalBox { get { return sharedMesh == null ? new Bounds(Vector3.zero, Vector3.zero) : sharedMesh.bounds; } }
    }

    public static class Physics
    {
        /// <summary>The nearest collider in the scene that the ray hits within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                if (c.Raycast(ray, out var h, maxDistance) && (!found || h.distance < hitInfo.distance))
                {
                    hitInfo = h;
                    found = true;
                }
            }
            return found;
        }
    }

    public struct LayerMask
    {
        static readonly List<string> s_layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        /// <summary>The index of a named layer; the stand-in gives each new name the next free index (up to 31).</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = s_layers.IndexOf(layerName);
            if (i >= 0) return i;
            if (s_layers.Count >= 32) return -1;
            // An unknown name is added as a new layer here, whereas Unity returns -1 for a layer
            // name that is not defined.
            s_layers.Add(layerName);
            return s_layers.Count - 1;
        }

        public static string LayerToName(int layer) { return layer >= 0 && layer < s_layers.Count ? s_layers[layer] : ""; }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0) mask |= 1 << l;
            }
            return mask;
        }
    }
}
