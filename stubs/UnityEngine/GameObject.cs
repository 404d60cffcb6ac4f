// Stand-in for the Unity engine: GameObject, a node of the scene that holds components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_all = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        bool m_activeSelf = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            s_all.Add(this);
            var t = new Transform();
            Attach(t);
            foreach (var type in components) AddComponent(type);
        }

        public Transform transform { get { return (Transform)m_components[0]; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is accepted here, while Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            var before = CollectBehaviours();
            var wasActive = new Dictionary<Behaviour, bool>();
            foreach (var b in before) wasActive[b] = b.isActiveAndEnabled;
            m_activeSelf = value;
            foreach (var b in before)
            {
                if (b.m_destroyed) continue;
                bool now = b.isActiveAndEnabled;
                if (now && !wasActive[b]) b.OnBecameActive();
                else if (!now && wasActive[b]) b.OnBecameInactive();
            }
        }

        List<Behaviour> CollectBehaviours()
        {
            var res = new List<Behaviour>();
            foreach (var c in m_components) if (c is Behaviour b) res.Add(b);
            foreach (Transform child in transform) res.AddRange(child.gameObject.CollectBehaviours());
            return res;
        }

        void Attach(Component c)
        {
            c.m_gameObject = this;
            c.name = name;
            m_components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            if (c is Transform t)
            {
                // A GameObject has one transform: a RectTransform takes the plain Transform's place.
                var old = transform;
                if (old.GetType() == componentType || !old.GetType().IsAssignableFrom(componentType)) return old;
                t.m_gameObject = this;
                t.name = name;
                t.TakePlaceOf(old);
                m_components[0] = t;
                return t;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var need in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (need != null && GetComponent(need) == null && !need.IsAbstract) AddComponent(need);
            }
            Attach(c);
            if (c is Behaviour b && activeInHierarchy) b.OnBecameActive();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (var c in m_components) if (!c.m_destroyed && c.GetType().Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var res = new List<T>();
            foreach (var c in m_components) if (!c.m_destroyed && c is T t) res.Add(t);
            return res.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            var res = new List<Component>();
            foreach (var c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) res.Add(c);
            return res.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return transform.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

        /// <summary>
        /// Unlike Unity, whose default RequireReceiver option logs an error when no component has
        /// the method, this stub does nothing in that case.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in m_components.ToArray())
            {
                var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null) continue;
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public static GameObject Find(string name)
        {
            var path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            foreach (var go in s_all)
            {
                if (!go.activeInHierarchy) continue;
                if (slash < 0)
                {
                    if (go.name == path) return go;
                }
                else if (go.transform.parent == null && go.name == path.Substring(0, slash))
                {
                    var t = go.transform.Find(path.Substring(slash + 1));
                    if (t != null) return t.gameObject;
                }
            }
            return null;
        }

        internal override void OnDestroyObject()
        {
            foreach (Transform child in transform.Children()) DestroyImmediate(child.gameObject);
            foreach (var c in m_components.ToArray()) c.DestroyComponent();
            transform.SetParent(null);
            s_all.Remove(this);
            base.OnDestroyObject();
        }

        internal void RemoveComponent(Component c) { m_components.Remove(c); }

        /// <summary>
        /// Copies this object and its children with their components (see Instantiation); fields that
        /// point at objects inside the copied tree are pointed at their copies, as Instantiate does.
        /// </summary>
        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            var copy = CloneObjects(parent, map, pairs);
            // Fields are copied once every object of the tree has its copy, so references inside the
            // tree can point at the copies.
            foreach (var kv in pairs) Instantiation.CopyFields(kv.Key, kv.Value, map);
            copy.m_activeSelf = m_activeSelf;
            foreach (var b in copy.CollectBehaviours()) if (b.isActiveAndEnabled) b.OnBecameActive();
            return copy;
        }

        GameObject CloneObjects(Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            // A root copied under a given parent keeps its plain name here, while Unity's
            // Instantiate appends "(Clone)" to the root copy whatever its parent; children keep
            // their names in both.
            var copy = new GameObject(parent == null ? name + "(Clone)" : name);
            if (transform.GetType() != typeof(Transform)) copy.AddComponent(transform.GetType());
            copy.m_activeSelf = false;
            copy.tag = tag;
            copy.layer = layer;
            map[this] = copy;
            map[transform] = copy.transform;
            transform.CopyTo(copy.transform);
            copy.transform.SetParent(parent, false);
            for (int i = 1; i < m_components.Count; i++)
            {
                var src = m_components[i];
                var c = Instantiation.NewLike(src);
                c.name = copy.name;
                c.m_gameObject = copy;
                copy.m_components.Add(c);
                map[src] = c;
                pairs.Add(new KeyValuePair<Component, Component>(src, c));
            }
            foreach (Transform child in transform)
            {
                var childCopy = child.gameObject.CloneObjects(copy.transform, map, pairs);
                childCopy.m_activeSelf = child.gameObject.m_activeSelf;
            }
            return copy;
        }
    }
}
