// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId = 1;
        int m_instanceId = s_nextId++;
        internal bool m_destroyed;

        public virtual string name { get; set; }

        public int GetInstanceID() { return m_instanceId; }

        internal virtual void ResetIdentity() { m_instanceId = s_nextId++; m_destroyed = false; }

        public override int GetHashCode() { return m_instanceId; }

        public override bool Equals(object other)
        {
            var o = other as Object;
            if (o == null && other != null) return false;
            return this == o;
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (!IsAlive(a) && !IsAlive(b)) return true;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return IsAlive(o); }

        /// <summary>Destroys the object at the end of the current frame (after LateUpdate): until
        /// then it stays usable; afterwards it compares == null.</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Destroys the object at the end of the frame once t seconds of game time have
        /// passed (on the player loop).</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsAlive(obj)) EngineLoop.DestroyLater(obj, Time.time + Math.Max(t, 0f));
        }

        /// <summary>The engine's old name for Destroy.</summary>
        public static void DestroyObject(Object obj) { Destroy(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsAlive(obj)) return;
            obj.OnDestroyObject();
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which keeps the object alive when a new scene
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        internal virtual void OnDestroyObject() { m_destroyed = true; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            var copy = Instantiate(original);
            var go = copy as GameObject ?? (copy as Component)?.gameObject;
            if (go != null) go.transform.SetParent(parent, worldPositionStays);
            return copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var copy = Instantiate(original, parent, false);
            var go = copy as GameObject ?? (copy as Component)?.gameObject;
            if (go != null)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            return copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go)
                return go.CloneTree(null, new Dictionary<Object, Object>());
            if (original is Component c)
            {
                var map = new Dictionary<Object, Object>();
                var copy = c.gameObject.CloneTree(null, map);
                return map[c];
            }
            // Other objects get a memberwise copy here, so list, array and other reference fields
            // stay shared with the original, unlike Unity, whose Instantiate copies serialized
            // fields into new instances.
            var other = (Object)MemberwiseCloneOf(original);
            other.name = original.name + "(Clone)";
            return other;
        }

        static object MemberwiseCloneOf(object o)
        {
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
        }

        internal static object CloneShallow(object o) { return MemberwiseCloneOf(o); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var res = new List<T>();
            foreach (var go in GameObject.s_all.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                res.AddRange(go.GetComponents<T>());
            }
            return res.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in GameObject.s_all)
            {
                if (!go.activeInHierarchy) continue;
                var c = go.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }
    }
}
