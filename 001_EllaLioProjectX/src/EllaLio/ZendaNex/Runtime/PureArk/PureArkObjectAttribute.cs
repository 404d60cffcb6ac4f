using System;

namespace EllaLio.ZendaNex.Runtime.PureArk
{
    /// <summary>
    /// Marks a logic class with the context type it runs in (the interface of its owner).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class PureArkObjectAttribute : Attribute
    {
        public PureArkObjectAttribute(Type contextType)
        {
            ContextType = contextType;
        }

        public Type ContextType { get; private set; }
    }
}
