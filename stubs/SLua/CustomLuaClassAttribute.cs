// Stand-in for SLua: CustomLuaClass marks a class whose members are exported to Lua.
using System;

namespace SLua
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface, Inherited = false)]
    public class CustomLuaClassAttribute : Attribute
    {
    }
}
