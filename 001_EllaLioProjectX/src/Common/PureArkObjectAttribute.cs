using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Marks a logic block that holds no state of its own beyond what it reads through the
    /// context type given, so it can be rebuilt from that context at any time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class PureArkObjectAttribute : Attribute
    {
        public PureArkObjectAttribute(Type contextType)
        {
            ContextType = contextType;
        }

        public Type ContextType { get; private set; }
    }
}
