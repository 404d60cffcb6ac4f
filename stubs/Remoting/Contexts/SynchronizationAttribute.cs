// Stand-in for .NET Framework remoting (System.Runtime.Remoting, not in .NET): the attribute that
// asks for calls into a context-bound object to be serialised. It acts only on context-bound
// objects, which .NET has none of, so it marks a class and nothing more.
using System;

namespace System.Runtime.Remoting.Contexts
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SynchronizationAttribute : Attribute
    {
    }
}
