// Stand-in for ILRuntime: converts a value read off the interpreter stack to the CLR type a
// binding expects (stack slots hold ints for bools, chars and enums, and so on).
using System;

namespace ILRuntime.CLR.Utils
{
    public static class Extensions
    {
        public static object CheckCLRTypes(this Type pt, object obj)
        {
            if (obj == null)
            {
                return null;
            }
            if (pt.IsByRef)
            {
                pt = pt.GetElementType();
            }
            if (pt.IsInstanceOfType(obj))
            {
                return obj;
            }
            Type underlying = Nullable.GetUnderlyingType(pt);
            if (underlying != null)
            {
                pt = underlying;
            }
            if (pt.IsEnum)
            {
                return Enum.ToObject(pt, obj);
            }
            if (pt == typeof(bool))
            {
                return Convert.ToInt64(obj) != 0;
            }
            if (pt == typeof(char))
            {
                return (char)Convert.ToInt32(obj);
            }
            if (pt.IsPrimitive || pt == typeof(decimal))
            {
                return Convert.ChangeType(obj, pt);
            }
            return obj;
        }
    }
}
