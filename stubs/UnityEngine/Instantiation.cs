// Stand-in for the Unity engine: how Instantiate copies a component, as the engine's serializer does.
// The copy is a new instance (its initializers run), then the serialized fields are copied: the
// public and [SerializeField] fields of the game's scripts and the engine components' own settings
// (fields marked [NonSerialized] stay fresh). Arrays, lists and [Serializable] classes are copied
// deeply; references to objects inside the copied tree point at their copies; UnityEvents come over
// with their persistent calls and without the listeners added at run time; delegates and other
// objects are not serialized.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Instantiation
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly s_engine = typeof(Object).Assembly;

        internal static Component NewLike(Component source)
        {
            return (Component)Activator.CreateInstance(source.GetType(), true);
        }

        internal static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (var t = source.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool engine = t.Assembly == s_engine;
                foreach (var f in t.GetFields(Fields))
                {
                    if (!IsSerialized(f, engine)) continue;
                    if (TryCopy(f.GetValue(source), f.FieldType, map, engine, 0, out var value)) f.SetValue(target, value);
                }
            }
        }

        static bool IsSerialized(FieldInfo f, bool engine)
        {
            if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (engine) return true;
            if (f.IsInitOnly) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static bool TryCopy(object value, Type declared, Dictionary<Object, Object> map, bool engine, int depth, out object copy)
        {
            copy = null;
            if (value == null) return !(declared.IsSubclassOf(typeof(Events.UnityEventBase)));
            if (value is Object o)
            {
                copy = map.TryGetValue(o, out var mapped) ? mapped : o;
                return true;
            }
            var type = value.GetType();
            if (type.IsValueType || value is string)
            {
                copy = value;
                return true;
            }
            if (value is Delegate || depth > 8) return false;
            if (value is Events.UnityEventBase unityEvent)
            {
                var eventCopy = (Events.UnityEventBase)Activator.CreateInstance(type, true);
                if (TryCopy(unityEvent.m_PersistentCalls, unityEvent.m_PersistentCalls.GetType(), map, engine, depth + 1, out var calls))
                    eventCopy.m_PersistentCalls = (List<Events.PersistentCall>)calls;
                copy = eventCopy;
                return true;
            }
            if (value is Array array)
            {
                var elementType = type.GetElementType();
                var result = Array.CreateInstance(elementType, array.Length);
                for (int i = 0; i < array.Length; i++)
                    if (TryCopy(array.GetValue(i), elementType, map, engine, depth + 1, out var e)) result.SetValue(e, i);
                copy = result;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var elementType = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                    list.Add(TryCopy(item, elementType, map, engine, depth + 1, out var e) ? e : null);
                copy = list;
                return true;
            }
            if (value is IEnumerable)
            {
                // Dictionaries and sets are not serialized by the engine; its own components keep a copy.
                if (!engine) return false;
                copy = Activator.CreateInstance(type, value);
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                copy = Object.CloneShallow(value);
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(Fields))
                    {
                        if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                        if (TryCopy(f.GetValue(value), f.FieldType, map, engine, depth + 1, out var e)) f.SetValue(copy, e);
                        else f.SetValue(copy, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    }
                }
                return true;
            }
            return false;
        }
    }
}
