using System;

namespace EllaLio.ZendaNex.Runtime.Prefab
{
    /// <summary>
    /// Marks a controller field to be bound, when the controller binds its fields, to the child
    /// object at Path (relative to the controller's object: "./", ".", "A/B", "./A/B") or to the
    /// component of the field's type on that child.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class AutoBindAttribute : Attribute
    {
        public enum InitState
        {
            // The bound object keeps the active state it has in the prefab.
            NotInit,
        }

        public AutoBindAttribute(string path, InitState initState = InitState.NotInit, bool optional = false)
        {
            Path = path;
            InitStateSetting = initState;
            Optional = optional;
        }

        public string Path { get; private set; }

        public InitState InitStateSetting { get; private set; }

        // An optional binding that finds nothing leaves the field null without an error.
        public bool Optional { get; private set; }
    }
}
