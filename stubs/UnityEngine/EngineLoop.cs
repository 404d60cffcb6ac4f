// Stand-in for the Unity engine: the player loop. The host calls RunFrame once a frame: new
// behaviours get Start (a coroutine when Start returns IEnumerator), then every active behaviour
// gets Update, the playing directors and animators move on, coroutines step, then LateUpdate; last the objects
// whose delayed Destroy is due go and the UI graphics marked dirty rebuild.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static void Register(MonoBehaviour b)
        {
            if (!s_behaviours.Contains(b)) s_behaviours.Add(b);
        }

        internal static void Unregister(MonoBehaviour b) { s_behaviours.Remove(b); }

        static readonly List<KeyValuePair<Object, float>> s_destroyLater = new List<KeyValuePair<Object, float>>();

        internal static void DestroyLater(Object obj, float when) { s_destroyLater.Add(new KeyValuePair<Object, float>(obj, when)); }

        static void DestroyDue()
        {
            for (int i = s_destroyLater.Count - 1; i >= 0; i--)
            {
                if (s_destroyLater[i].Value > Time.time) continue;
                var o = s_destroyLater[i].Key;
                s_destroyLater.RemoveAt(i);
                Object.DestroyImmediate(o);
            }
        }

        /// <summary>Calls the named message of a behaviour, if it has one; what it throws is logged.</summary>
        internal static object SendMessage(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = null;
            for (var t = b.GetType(); t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var cand in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
                {
                    if (cand.Name == message && cand.GetParameters().Length == args.Length) { m = cand; break; }
                }
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>Sends a message with arguments to every active behaviour, as the engine does for
        /// application events (OnApplicationQuit, OnApplicationPause).</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (var b in s_behaviours.ToArray())
                if (b.isActiveAndEnabled) SendMessage(b, message, args);
        }

        public static void RunFrame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            foreach (var b in s_behaviours.ToArray())
            {
                if (b.m_started || !b.isActiveAndEnabled) continue;
                b.m_started = true;
                var r = SendMessage(b, "Start");
                if (r is IEnumerator routine) b.StartCoroutine(routine);
            }
            foreach (var b in s_behaviours.ToArray())
                if (b.m_started && b.isActiveAndEnabled) SendMessage(b, "Update");
            Playables.PlayableDirector.UpdateAll();
            Animator.UpdateAll();
            foreach (var b in s_behaviours.ToArray())
            {
                if (!b.isActiveAndEnabled) continue;
                foreach (var co in b.m_coroutines.ToArray()) co.Step();
            }
            foreach (var b in s_behaviours.ToArray())
                if (b.m_started && b.isActiveAndEnabled) SendMessage(b, "LateUpdate");
            DestroyDue();
            UI.CanvasUpdateRegistry.PerformUpdate();
        }
    }
}
