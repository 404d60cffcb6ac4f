// Stand-in for the Unity engine: UnityEvent, a list of listeners that Invoke calls in the order
// they were added (what a click, a value change or a submit does in the engine).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> m_listeners = new List<Delegate>();

        internal void Add(Delegate d) { if (d != null) m_listeners.Add(d); }

        internal void Remove(Delegate d)
        {
            int i = m_listeners.IndexOf(d);
            if (i >= 0) m_listeners.RemoveAt(i);
        }

        public void RemoveAllListeners() { m_listeners.Clear(); }

        public int GetPersistentEventCount() { return 0; }

        internal Delegate[] Snapshot() { return m_listeners.ToArray(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke()
        {
            foreach (UnityAction a in Snapshot()) a();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in Snapshot()) a(arg0);
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (UnityAction<T0, T1> a in Snapshot()) a(arg0, arg1);
        }
    }
}
