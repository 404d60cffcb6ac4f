using System;

namespace EllaLio.ZendaNex.Runtime.Prefab
{
    /// <summary>
    /// Marks a controller class whose fields carry AutoBind paths: the fields are bound when the
    /// controller binds its fields, as for any controller with AutoBind fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class AutoBindFieldsAttribute : Attribute
    {
    }
}
