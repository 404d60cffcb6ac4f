// Stand-in for the Unity engine: MonoBehaviour, whose messages (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy) and coroutines the player loop (EngineLoop) runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
        internal List<Coroutine> m_coroutines = new List<Coroutine>();

        internal override void ResetIdentity()
        {
            base.ResetIdentity();
            m_awoken = false;
            m_started = false;
            m_coroutines = new List<Coroutine>();
        }

        internal override void OnBecameActive()
        {
            EngineLoop.Register(this);
            if (!m_awoken)
            {
                m_awoken = true;
                EngineLoop.SendMessage(this, "Awake");
                if (!isActiveAndEnabled) return;
            }
            EngineLoop.SendMessage(this, "OnEnable");
        }

        internal override void OnBecameInactive()
        {
            StopAllCoroutines();
            EngineLoop.SendMessage(this, "OnDisable");
        }

        internal override void DestroyComponent()
        {
            if (m_destroyed) return;
            bool wasActive = isActiveAndEnabled;
            StopAllCoroutines();
            if (wasActive) EngineLoop.SendMessage(this, "OnDisable");
            if (m_awoken) EngineLoop.SendMessage(this, "OnDestroy");
            base.DestroyComponent();
            EngineLoop.Unregister(this);
        }

        /// <summary>
        /// Runs the routine to its first yield with no check that the GameObject is active, unlike
        /// Unity, which then logs an error and starts nothing.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            m_coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var co = new Coroutine(this, (IEnumerator)m.Invoke(this, null)) { MethodName = methodName };
            m_coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.Stop();
            m_coroutines.Remove(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in m_coroutines.ToArray()) if (co.Routine == routine) StopCoroutine(co);
        }

        /// <summary>Stops the coroutines started by that method name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (var co in m_coroutines.ToArray()) if (co.MethodName == methodName) StopCoroutine(co);
        }

        public void StopAllCoroutines()
        {
            foreach (var co in m_coroutines.ToArray()) co.Stop();
            m_coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time));
        }

        IEnumerator InvokeLater(string methodName, float time)
        {
            if (time > 0) yield return new WaitForSeconds(time);
            EngineLoop.SendMessage(this, methodName);
        }

        /// <summary>
        /// Stops every coroutine, those from StartCoroutine too, unlike Unity, where CancelInvoke
        /// only cancels pending Invoke calls.
        /// </summary>
        public void CancelInvoke() { StopAllCoroutines(); }

        public static void print(object message) { Debug.Log(message); }
    }
}
