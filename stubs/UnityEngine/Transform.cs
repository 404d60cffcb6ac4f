// Stand-in for the Unity engine: Transform, the parent and children tree of GameObjects.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform m_parent;
        readonly List<Transform> m_children = new List<Transform>();

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public Transform root { get { return m_parent == null ? this : m_parent.root; } }

        public int childCount { get { return m_children.Count; } }

        public Transform GetChild(int index) { return m_children[index]; }

        public int GetSiblingIndex() { return m_parent == null ? 0 : m_parent.m_children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if (m_parent == null) return;
            var list = m_parent.m_children;
            list.Remove(this);
            list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (m_parent == p) return;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
        }

        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.m_parent) if (t == p) return true;
            return false;
        }

        /// <summary>Finds a descendant by a path of child names separated by '/'.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.m_children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string path) { return Find(path); }

        internal List<Transform> Children() { return new List<Transform>(m_children); }

        public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }

        internal virtual void CopyTo(Transform other) { }

        public new T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) return default(T);
            var c = gameObject.GetComponent<T>();
            if (c != null) return c;
            foreach (var child in m_children)
            {
                var r = child.GetComponentInChildren<T>(includeInactive);
                if (r != null) return r;
            }
            return default(T);
        }

        public new T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var res = new List<T>();
            Collect(res, includeInactive);
            return res.ToArray();
        }

        void Collect<T>(List<T> res, bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) return;
            res.AddRange(gameObject.GetComponents<T>());
            foreach (var child in m_children) child.Collect(res, includeInactive);
        }

        public new T GetComponentInParent<T>()
        {
            for (var t = this; t != null; t = t.m_parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
    }
}
