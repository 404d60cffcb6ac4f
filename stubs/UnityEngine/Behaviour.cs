// Stand-in for the Unity engine: Behaviour, a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                bool was = isActiveAndEnabled;
                m_enabled = value;
                if (isActiveAndEnabled && !was) OnBecameActive();
                else if (!isActiveAndEnabled && was) OnBecameInactive();
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && !m_destroyed && gameObject != null && gameObject.activeInHierarchy; } }

        internal virtual void OnBecameActive() { }

        internal virtual void OnBecameInactive() { }
    }
}
