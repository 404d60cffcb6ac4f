// Stand-in for ILRuntime: one slot of the interpreter stack. Numbers live in the slot itself; any
// other value lives in the managed stack list and the slot holds its index.
using System;
using System.Collections.Generic;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Stack
{
    public struct StackObject
    {
        public ObjectTypes ObjectType;
        public int Value;
        public int ValueLow;

        public static unsafe object ToObject(StackObject* esp, AppDomain appdomain, IList<object> mStack)
        {
            switch (esp->ObjectType)
            {
                case ObjectTypes.Integer:
                    return esp->Value;
                case ObjectTypes.Long:
                    return ((long)esp->Value << 32) | (uint)esp->ValueLow;
                case ObjectTypes.Float:
                    return BitConverter.Int32BitsToSingle(esp->Value);
                case ObjectTypes.Double:
                    return BitConverter.Int64BitsToDouble(((long)esp->Value << 32) | (uint)esp->ValueLow);
                case ObjectTypes.Object:
                    return mStack[esp->Value];
                default:
                    return null;
            }
        }

        /// <summary>Writes a value into the slot: numbers in place, anything else into mStack.</summary>
        internal static unsafe void Store(StackObject* esp, IList<object> mStack, object obj)
        {
            switch (obj)
            {
                case null:
                    esp->ObjectType = ObjectTypes.Null;
                    esp->Value = 0;
                    esp->ValueLow = 0;
                    break;
                case int i:
                    SetInteger(esp, i);
                    break;
                case uint ui:
                    SetInteger(esp, (int)ui);
                    break;
                case short s:
                    SetInteger(esp, s);
                    break;
                case ushort us:
                    SetInteger(esp, us);
                    break;
                case byte b:
                    SetInteger(esp, b);
                    break;
                case sbyte sb:
                    SetInteger(esp, sb);
                    break;
                case char c:
                    SetInteger(esp, c);
                    break;
                case bool flag:
                    SetInteger(esp, flag ? 1 : 0);
                    break;
                case long l:
                    SetLong(esp, ObjectTypes.Long, l);
                    break;
                case ulong ul:
                    SetLong(esp, ObjectTypes.Long, (long)ul);
                    break;
                case float f:
                    esp->ObjectType = ObjectTypes.Float;
                    esp->Value = BitConverter.SingleToInt32Bits(f);
                    esp->ValueLow = 0;
                    break;
                case double d:
                    SetLong(esp, ObjectTypes.Double, BitConverter.DoubleToInt64Bits(d));
                    break;
                default:
                    esp->ObjectType = ObjectTypes.Object;
                    esp->Value = mStack.Count;
                    esp->ValueLow = 0;
                    mStack.Add(obj);
                    break;
            }
        }

        static unsafe void SetInteger(StackObject* esp, int value)
        {
            esp->ObjectType = ObjectTypes.Integer;
            esp->Value = value;
            esp->ValueLow = 0;
        }

        /// <summary>
        /// A long or double keeps its high word in Value and its low word in ValueLow, so 1L gives
        /// Value 0 and ValueLow 1, and ToObject joins them back the same way; ILRuntime instead
        /// reads the eight bytes from Value onward as one long.
        /// </summary>
        static unsafe void SetLong(StackObject* esp, ObjectTypes type, long value)
        {
            esp->ObjectType = type;
            esp->Value = (int)(value >> 32);
            esp->ValueLow = (int)(value & 0xFFFFFFFF);
        }
    }
}
