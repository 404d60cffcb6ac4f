// Stand-in for the Unity engine: ScriptableObject, a data object that lives outside the scene.
using System;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// CreateInstance calls Awake, then OnEnable, by reflection, and leaves the name empty.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            o.name = "";
            o.Send("Awake");
            o.Send("OnEnable");
            return o;
        }

        void Send(string message)
        {
            var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) m.Invoke(this, null);
        }
    }
}
