using System;

namespace EllaLio.ZendaNex.Runtime.Prefab
{
    /// <summary>
    /// Like AutoBind, but Path may climb out of the controller's object with "..", so a
    /// controller can bind to objects that are siblings of it or further up.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class AutoBindWithParentAttribute : AutoBindAttribute
    {
        public AutoBindWithParentAttribute(string path, InitState initState = InitState.NotInit, bool optional = false)
            : base(path, initState, optional)
        {
        }
    }
}
