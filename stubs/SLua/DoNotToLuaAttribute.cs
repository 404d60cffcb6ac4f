// Stand-in for SLua: DoNotToLua keeps a member out of the Lua export of its class.
using System;

namespace SLua
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public class DoNotToLuaAttribute : Attribute
    {
    }
}
