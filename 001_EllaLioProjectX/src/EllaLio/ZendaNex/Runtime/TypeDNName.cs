/*
 * Parses, builds and prints assembly-qualified type names in the "Assembly@Type" form, taking them
 * from a string or a Type object. Implicit conversions let either one stand where a TypeDNName is
 * expected, and ToString writes the same form back.
 */
using System;

namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// A type named by its assembly and full name, written "Assembly@Full.Type.Name" (for example
    /// "Assembly-CSharp@EllaLio.ProjectX.Static.ProjectXGameEntryUIController"). A name without
    /// "@" carries no assembly and is looked up in every loaded assembly.
    /// </summary>
    [Serializable]
    public class TypeDNName
    {
        public const char Separator = '@';

        public string m_assemblyName;
        public string m_typeFullName;

        public TypeDNName()
        {
        }

        public TypeDNName(string typeDNName)
        {
            // Null or empty input leaves both fields null.
            if (string.IsNullOrEmpty(typeDNName))
            {
                return;
            }
            // Only the first '@' splits: "A@B@C" gives assembly "A" and type "B@C".
            var index = typeDNName.IndexOf(Separator);
            if (index < 0)
            {
                m_typeFullName = typeDNName.Trim();
            }
            else
            {
                m_assemblyName = typeDNName.Substring(0, index).Trim();
                m_typeFullName = typeDNName.Substring(index + 1).Trim();
            }
        }

        public TypeDNName(Type type)
        {
            m_assemblyName = type.Assembly.GetName().Name;
            m_typeFullName = type.FullName;
        }

        public static implicit operator TypeDNName(Type type)
        {
            // A null Type converts to null, because the Type constructor would dereference it.
            return type != null ? new TypeDNName(type) : null;
        }

        public static implicit operator TypeDNName(string typeDNName)
        {
            return string.IsNullOrEmpty(typeDNName) ? null : new TypeDNName(typeDNName);
        }

        public bool HasAssemblyName
        {
            get { return !string.IsNullOrEmpty(m_assemblyName); }
        }

        public override string ToString()
        {
            // With no assembly, only the type name is written, so the string constructor reads it
            // back into the same fields.
            return HasAssemblyName ? m_assemblyName + Separator + m_typeFullName : m_typeFullName;
        }
    }
}
