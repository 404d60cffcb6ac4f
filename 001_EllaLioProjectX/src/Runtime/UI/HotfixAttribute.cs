using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Marks a UI class or member whose methods a hotfix may replace: the hotfix build gives each
    /// such method a static __Hotfix_ bridge field that the method checks before running its own body.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, Inherited = false)]
    public class HotfixAttribute : Attribute
    {
    }
}
