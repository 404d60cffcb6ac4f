// Stand-in for the Unity engine: UnityEvent, a list of listeners that Invoke calls in the order
// they were added (what a click, a value change or a submit does in the engine), after the
// persistent calls that a scene or prefab sets (m_PersistentCalls: a method of the target by name,
// with no argument, one object argument or one bool argument).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> m_listeners = new List<Delegate>();

        [SerializeField]
        internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        internal void Add(Delegate d) { if (d != null) m_listeners.Add(d); }

        internal void Remove(Delegate d)
        {
            int i = m_listeners.IndexOf(d);
            if (i >= 0) m_listeners.RemoveAt(i);
        }

        public void RemoveAllListeners() { m_listeners.Clear(); }

        public int GetPersistentEventCount() { return m_PersistentCalls.Count; }

        /// <summary>Runs the persistent calls; the listeners to call after them.</summary>
        internal Delegate[] Snapshot()
        {
            foreach (var call in m_PersistentCalls) call.Invoke();
            return m_listeners.ToArray();
        }
    }

    /// <summary>
    /// A call that a scene sets on an event: the method of the target (a component, or a GameObject
    /// or its first component that has the method) with the argument, if the method takes one
    /// (a component parameter gets the argument's component of that type, a bool one boolArgument).
    /// </summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public Object argument;
        public bool boolArgument;

        internal void Invoke()
        {
            var go = target as GameObject;
            var targets = new List<object> { target };
            if (go != null) targets.AddRange(go.GetComponents<Component>());
            foreach (var t in targets)
            {
                foreach (var method in t.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    var ps = method.GetParameters();
                    if (method.Name != methodName || ps.Length > 1) continue;
                    object arg = ps.Length == 1 && ps[0].ParameterType == typeof(bool) ? (object)boolArgument : argument;
                    if (ps.Length == 1 && typeof(Component).IsAssignableFrom(ps[0].ParameterType) && argument is GameObject)
                        arg = ((GameObject)argument).GetComponent(ps[0].ParameterType);
                    method.Invoke(t, ps.Length == 0 ? null : new[] { arg });
                    return;
                }
            }
            Debug.LogError("PersistentCall: " + target + " has no method " + methodName);
        }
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
