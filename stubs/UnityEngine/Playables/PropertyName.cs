// Stand-in for the Unity engine: PropertyName, a name compared by value, and the table that
// exposed references are resolved against.
using System;

namespace UnityEngine
{
    public struct PropertyName : IEquatable<PropertyName>
    {
        readonly string m_name;

        public PropertyName(string name) { m_name = name ?? ""; }

        public static bool IsNullOrEmpty(PropertyName prop) { return string.IsNullOrEmpty(prop.m_name); }

        public static implicit operator PropertyName(string name) { return new PropertyName(name); }
        public static bool operator ==(PropertyName a, PropertyName b) { return a.Equals(b); }
        public static bool operator !=(PropertyName a, PropertyName b) { return !a.Equals(b); }

        public bool Equals(PropertyName other) { return (m_name ?? "") == (other.m_name ?? ""); }
        public override bool Equals(object other) { return other is PropertyName p && Equals(p); }
        public override int GetHashCode() { return (m_name ?? "").GetHashCode(); }
        public override string ToString() { return m_name ?? ""; }
    }

    public interface IExposedPropertyTable
    {
        void SetReferenceValue(PropertyName id, Object value);
        Object GetReferenceValue(PropertyName id, out bool idValid);
        void ClearReferenceValue(PropertyName id);
    }

    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public PropertyName exposedName;
        public Object defaultValue;

        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver != null)
            {
                var v = resolver.GetReferenceValue(exposedName, out bool valid);
                if (valid) return v as T;
            }
            return defaultValue as T;
        }
    }
}
