// Stand-in for the Unity engine: Component, what a GameObject holds.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }

        // A component's name is its GameObject's, as in the engine: renaming either renames both.
        public override string name
        {
            get { return m_gameObject != null ? m_gameObject.name : base.name; }
            set
            {
                if (m_gameObject != null) m_gameObject.name = value;
                else base.name = value;
            }
        }

        public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }

        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }

        public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }

        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }

        public Component[] GetComponents(Type type) { return m_gameObject.GetComponents(type); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return transform.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

        public void SendMessage(string methodName, object value = null) { m_gameObject.SendMessage(methodName, value); }

        internal override void OnDestroyObject()
        {
            // Destroying a Transform destroys its whole GameObject in this stub, while Unity
            // refuses with an error and leaves both in place.
            if (this is Transform)
            {
                if (m_gameObject != null) DestroyImmediate(m_gameObject);
                return;
            }
            DestroyComponent();
        }

        internal virtual void DestroyComponent()
        {
            if (m_destroyed) return;
            m_destroyed = true;
            if (m_gameObject != null && !(this is Transform)) m_gameObject.RemoveComponent(this);
        }
    }
}
