/*
 * Connects interpreted calls to System.Math overloads by working directly on the interpreter's
 * evaluation stack, reached through the __esp pointer, with the managed values for those slots
 * held in __mStack. Every bridge follows the same order. It fixes the result slot first, converts
 * each argument from the top slot downward and frees it, calls the Math overload, then writes the
 * boxed result at the lowest argument slot with PushObject. The distance subtracted from __esp for
 * the result slot equals the parameter count: one for Abs or Sqrt, two for Max or Pow, three for
 * DivRem or the rounding overloads that take a mode. The two DivRem bridges also write their out
 * value back into its own slot.
 */
using System;
using System.Collections.Generic;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// The rest of the Math bridges that Register names: each reads its arguments off the
    /// interpreter stack (the last one on top), calls the Math overload and leaves the result in
    /// the first argument's slot.
    /// </summary>
    unsafe partial class System_Math_Binding
    {
        /// <summary>
        /// Bridges Math.Abs(double). With a single argument, the result slot and the argument slot
        /// are the same address. A value of -3.5 is read, its slot freed, and 3.5 written back in
        /// its place. NaN stays NaN, and negative infinity becomes positive infinity.
        /// </summary>
        static StackObject* Abs_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            // StackObject.ToObject needs the domain to turn a slot's contents into a CLR object,
            // so it is fetched once and passed to every read below.
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // __ret is the lowest argument slot, and the result is written there only after every
            // argument has been consumed. The offset from __esp matches the parameter count, here
            // one.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // ToObject reads the slot, and CheckCLRTypes adapts the value to double. The unboxing
            // cast succeeds only when a boxed double comes back; any other boxed type throws
            // InvalidCastException.
            double @value = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is released before anything else touches it, because the same address is
            // reused for the result a few lines further on.
            __intp.Free(ptr_of_this_method);
            // If the Math call throws, the argument slot has already been freed and nothing has
            // been written to __ret.
            var result_of_this_method = Math.Abs(@value);
            // PushObject stores the boxed result at __ret. The pointer it returns is handed back
            // to the interpreter as this call's result.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Abs(float) with the same one-slot pattern. The result keeps the float type,
        /// so -0.25f comes back as 0.25f and is pushed as a float rather than widened to double.
        /// </summary>
        static StackObject* Abs_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The cast is to float, so a value that CheckCLRTypes returns as a boxed double would
            // fail here rather than be narrowed.
            float @value = (float)typeof(float).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Abs(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Abs(int). For -7 the slot receives 7. For int.MinValue there is no positive
        /// int to return, so Math.Abs throws OverflowException after the argument slot has already
        /// been freed.
        /// </summary>
        static StackObject* Abs_3(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The argument has to reach the call as an int, since the int overload is the one that
            // throws on int.MinValue.
            int @value = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Abs(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Abs(long). Positive and negative values work as with int, but long.MinValue
        /// throws OverflowException for the same reason as int.MinValue. The pushed result is a
        /// boxed long.
        /// </summary>
        static StackObject* Abs_4(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            long @value = (long)typeof(long).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Abs(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Abs(sbyte). The overload returns sbyte, so -5 becomes 5 and stays an sbyte.
        /// -128 has no positive sbyte counterpart, so Math.Abs throws OverflowException.
        /// </summary>
        static StackObject* Abs_5(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            sbyte @value = (sbyte)typeof(sbyte).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Abs(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Abs(short). The result stays short; -32768 throws OverflowException because
        /// 32768 does not fit in a short.
        /// </summary>
        static StackObject* Abs_6(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            short @value = (short)typeof(short).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Abs(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Ceiling(double), which rounds toward positive infinity. So 2.1 gives 3 and
        /// -2.1 gives -2. The result is still a double, so 3 is pushed as 3.0, and the script has
        /// to convert it if it wants an integer.
        /// </summary>
        static StackObject* Ceiling_8(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Ceiling(@d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.BigMul(int, int), which returns a long. 100000 * 100000 = 10000000000 would
        /// overflow an int but fits here. Even int.MaxValue squared, 4611686014132420609, stays in
        /// range.
        /// </summary>
        static StackObject* BigMul_9(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Two parameters mean the result goes two slots below __esp, into the slot that held
            // a.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            // The last parameter sits on top, so b is read from one below __esp and a from two
            // below. Swapping the offsets would swap the operands. That is harmless for a product
            // but changes the result in Pow, Log or Atan2.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            int @b = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            int @a = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.BigMul(@a, @b);
            // The pushed value is a boxed long. A script that expects an int from this call would
            // fail the cast on its side.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.DivRem(int, int, out int). It uses three slots: a at three below __esp, b
        /// at two below, and the out parameter on top. DivRem(7, 3) pushes quotient 2 into a's slot
        /// and remainder 1 into the top slot. DivRem(-7, 3) gives -2 and -1, because the remainder
        /// takes the dividend's sign.
        /// </summary>
        static StackObject* DivRem_10(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The quotient, not the remainder, goes to __ret, three below __esp.
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The top slot is only a destination. Its pointer is kept, but its contents are never
            // converted or read, since DivRem only assigns to the out parameter.
            StackObject* ptr_of_result = ptr_of_this_method;
            // C#'s definite-assignment rule is met by the out argument in the call below, so no
            // initial value is needed.
            int @result;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            int @b = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            int @a = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            // When b is 0, DivRem throws DivideByZeroException. By then the a and b slots have
            // been freed, but the out slot has not.
            var result_of_this_method = Math.DivRem(@a, @b, out @result);
            // The out value goes back into its own slot, where the caller reads it.
            __intp.Free(ptr_of_result);
            ILIntepreter.PushObject(ptr_of_result, __mStack, @result);
            // The quotient is written after the remainder. The pointer returned from the push at
            // __ret becomes the result; the pointer from the remainder push is not used.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.DivRem(long, long, out long), laid out like the int version. DivRem(10, 4)
        /// puts 2 at __ret and remainder 2 in the top slot. A zero divisor throws
        /// DivideByZeroException.
        /// </summary>
        static StackObject* DivRem_11(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            StackObject* ptr_of_result = ptr_of_this_method;
            long @result;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // b is read as a long; the out slot above it is left untouched until after the call.
            long @b = (long)typeof(long).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            long @a = (long)typeof(long).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.DivRem(@a, @b, out @result);
            // The out value goes back into its own slot, where the caller reads it.
            __intp.Free(ptr_of_result);
            // The remainder is pushed as a boxed long into the slot that was on top when the call
            // began.
            ILIntepreter.PushObject(ptr_of_result, __mStack, @result);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Floor(double), which rounds toward negative infinity. So -2.5 gives -3 and
        /// 2.9 gives 2. It differs from Truncate only for negative non-integers, and the result
        /// stays a double.
        /// </summary>
        static StackObject* Floor_12(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Floor(@d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.IEEERemainder(x, y), which returns x - y * n, where n is x / y rounded to
        /// the nearest integer (ties to even). For 11 and 3, n is 4 and the result is -1, whereas
        /// 11 % 3 gives 2. A y of 0 yields NaN rather than an exception.
        /// </summary>
        static StackObject* IEEERemainder_13(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            // y, the divisor, is on top and read first. x lies one slot lower in the slot that
            // __ret also points to.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @y = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            double @x = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.IEEERemainder(@x, @y);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges the two-argument Math.Log(a, newBase). Log(8, 2) gives 3. A newBase of 1 yields
        /// NaN, and a negative a also yields NaN rather than throwing.
        /// </summary>
        static StackObject* Log_14(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            // The base is the last parameter, so it is on top. Reading the offsets the other way
            // would compute Log(2, 8), about 0.333, instead of 3.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @newBase = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            double @a = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Log(@a, @newBase);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Max(byte, byte), whose overload returns byte. Max(200, 17) pushes 200 as a
        /// boxed byte, and equal inputs return that shared value.
        /// </summary>
        static StackObject* Max_15(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Two parameters, so the larger value replaces val1 two slots below __esp.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            byte @val2 = (byte)typeof(byte).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            byte @val1 = (byte)typeof(byte).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Max(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Max(double, double). If either argument is NaN the result is NaN, so
        /// Max(NaN, 5.0) does not give 5.0.
        /// </summary>
        static StackObject* Max_17(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @val2 = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            double @val1 = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Max(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Max(float, float). The NaN rule matches the double overload, and the result
        /// is pushed as a float.
        /// </summary>
        static StackObject* Max_18(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            float @val2 = (float)typeof(float).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            float @val1 = (float)typeof(float).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Max(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Max(int, int). Max(-3, 2) gives 2. val2 comes from the top slot and val1
        /// from the one below, although the order does not change a maximum.
        /// </summary>
        static StackObject* Max_19(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            int @val2 = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            int @val1 = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Max(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Max(long, long), pushing a boxed long. Max(-5000000000, 1) gives 1.
        /// </summary>
        static StackObject* Max_20(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            long @val2 = (long)typeof(long).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            long @val1 = (long)typeof(long).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Max(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Max(sbyte, sbyte). Max(-128, 5) gives 5, pushed as an sbyte.
        /// </summary>
        static StackObject* Max_21(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            sbyte @val2 = (sbyte)typeof(sbyte).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            sbyte @val1 = (sbyte)typeof(sbyte).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Max(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Max(short, short). The comparison is signed, so Max(-1, 1) gives 1 and the
        /// result stays short.
        /// </summary>
        static StackObject* Max_22(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            short @val2 = (short)typeof(short).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            short @val1 = (short)typeof(short).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Max(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Max(uint, uint). The comparison is unsigned, so Max(4000000000, 1) gives
        /// 4000000000, even though that bit pattern would be negative as an int.
        /// </summary>
        static StackObject* Max_23(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Converting to uint matters here: if the value reached the call as an int, the signed
            // overload could pick the other argument.
            uint @val2 = (uint)typeof(uint).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            uint @val1 = (uint)typeof(uint).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Max(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Max(ulong, ulong), an unsigned comparison over the full 64-bit range that
        /// pushes a boxed ulong.
        /// </summary>
        static StackObject* Max_24(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ulong @val2 = (ulong)typeof(ulong).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            ulong @val1 = (ulong)typeof(ulong).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Max(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Max(ushort, ushort). Max(65535, 1) gives 65535, pushed as a ushort.
        /// </summary>
        static StackObject* Max_25(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ushort @val2 = (ushort)typeof(ushort).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            ushort @val1 = (ushort)typeof(ushort).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Max(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Min(byte, byte). Min(200, 17) gives 17, pushed as a boxed byte into val1's
        /// slot.
        /// </summary>
        static StackObject* Min_26(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            byte @val2 = (byte)typeof(byte).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            byte @val1 = (byte)typeof(byte).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Min(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Min(double, double). As with Max, a NaN in either argument makes the result
        /// NaN.
        /// </summary>
        static StackObject* Min_28(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @val2 = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            double @val1 = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Min(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Min(float, float). It uses the same NaN rule as the double overload and
        /// pushes a float.
        /// </summary>
        static StackObject* Min_29(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            float @val2 = (float)typeof(float).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            float @val1 = (float)typeof(float).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Min(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Min(int, int). Min(-3, 2) gives -3, written two slots below __esp.
        /// </summary>
        static StackObject* Min_30(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            int @val2 = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            int @val1 = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Min(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Min(long, long), comparing signed 64-bit values and pushing a boxed long.
        /// </summary>
        static StackObject* Min_31(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            long @val2 = (long)typeof(long).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            long @val1 = (long)typeof(long).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Min(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Min(sbyte, sbyte). Min(-128, 5) gives -128, kept as an sbyte.
        /// </summary>
        static StackObject* Min_32(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            sbyte @val2 = (sbyte)typeof(sbyte).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            sbyte @val1 = (sbyte)typeof(sbyte).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Min(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Min(short, short), a signed comparison whose result is pushed as a short.
        /// </summary>
        static StackObject* Min_33(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            short @val2 = (short)typeof(short).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            short @val1 = (short)typeof(short).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Min(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Min(uint, uint). Min(4000000000, 1) gives 1 because the comparison is
        /// unsigned; a signed comparison of the same bits would pick the other value.
        /// </summary>
        static StackObject* Min_34(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            uint @val2 = (uint)typeof(uint).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            uint @val1 = (uint)typeof(uint).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Min(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Min(ulong, ulong), an unsigned 64-bit comparison with a ulong result.
        /// </summary>
        static StackObject* Min_35(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ulong @val2 = (ulong)typeof(ulong).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            ulong @val1 = (ulong)typeof(ulong).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Min(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Min(ushort, ushort). Min(65535, 1) gives 1, pushed as a ushort.
        /// </summary>
        static StackObject* Min_36(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ushort @val2 = (ushort)typeof(ushort).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            ushort @val1 = (ushort)typeof(ushort).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Min(@val1, @val2);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Round(decimal, int), which rounds midpoints to even. So 2.345m at 2 digits
        /// gives 2.34, while 2.355m gives 2.36. A digits value outside 0 to 28 makes Math.Round
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        static StackObject* Round_38(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            // digits is the last parameter and so sits on top. The decimal is one slot lower,
            // where the rounded decimal is later written.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            int @digits = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            decimal @d = (decimal)typeof(decimal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Round(@d, @digits);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Round(decimal, int, MidpointRounding) across three slots: d at three below
        /// __esp, digits at two below, and mode on top. With AwayFromZero, 2.345m at 2 digits gives
        /// 2.35 instead of the to-even 2.34.
        /// </summary>
        static StackObject* Round_40(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // mode goes through CheckCLRTypes with the enum type before the unboxing cast to
            // MidpointRounding. A value that is not a defined mode makes Math.Round throw
            // ArgumentException.
            System.MidpointRounding @mode = (System.MidpointRounding)typeof(System.MidpointRounding).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            int @digits = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            // d is read last, from the slot that __ret also points to, so the rounded decimal
            // overwrites it.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            decimal @d = (decimal)typeof(decimal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Round(@d, @digits, @mode);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Round(double), which rounds midpoints to even. So 2.5 gives 2 and 3.5 gives
        /// 4. The result is a double, not an integer type.
        /// </summary>
        static StackObject* Round_41(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Round(@d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Round(double, int). 2.125 is exact in binary, so at 2 digits it is a true
        /// midpoint and rounds to even, giving 2.12. A digits value outside 0 to 15 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        static StackObject* Round_42(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            // digits is on top and read first; the double is one slot lower, where the result is
            // later written.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            int @digits = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Round(@d, @digits);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Round(double, MidpointRounding) with two slots, mode on top. 2.5 gives 3
        /// with AwayFromZero and 2 with ToEven.
        /// </summary>
        static StackObject* Round_43(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The mode comes from the top slot, and the value to round from the slot below it.
            System.MidpointRounding @mode = (System.MidpointRounding)typeof(System.MidpointRounding).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Round(@d, @mode);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Round(double, int, MidpointRounding). For 2.125 at 2 digits with
        /// AwayFromZero, the midpoint 212.5 is rounded up, so the result is 2.13. The arguments are
        /// read top-down: mode, digits, then d at three below __esp.
        /// </summary>
        static StackObject* Round_44(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.MidpointRounding @mode = (System.MidpointRounding)typeof(System.MidpointRounding).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            int @digits = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            // The same range rule for digits (0 to 15) applies here as in the two-argument
            // overload.
            var result_of_this_method = Math.Round(@d, @digits, @mode);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Truncate(double), which drops the fraction toward zero. So -2.7 gives -2
        /// where Floor would give -3, and 2.7 gives 2. The result stays a double.
        /// </summary>
        static StackObject* Truncate_45(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Truncate(@d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Sign(decimal). The result is an int of -1, 0 or 1 whatever the input type,
        /// so -0.5m pushes -1 as a boxed int.
        /// </summary>
        static StackObject* Sign_48(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            decimal @value = (decimal)typeof(decimal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Sign(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Sign(double). -0.0 gives 0 and negative infinity gives -1. NaN has no sign,
        /// so Math.Sign throws ArithmeticException after the argument slot has been freed.
        /// </summary>
        static StackObject* Sign_49(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @value = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Sign(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Sign(float), with the same rule: NaN throws ArithmeticException, and the
        /// result is an int rather than a float.
        /// </summary>
        static StackObject* Sign_50(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            float @value = (float)typeof(float).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Sign(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Sign(int). Sign(-42) gives -1 and Sign(0) gives 0, pushed as an int.
        /// </summary>
        static StackObject* Sign_51(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            int @value = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Sign(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Sign(long). The result is narrowed to an int of -1, 0 or 1, so a script
        /// expecting a long back must widen it.
        /// </summary>
        static StackObject* Sign_52(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            long @value = (long)typeof(long).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Sign(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Sign(sbyte). The result is an int, not an sbyte, so Sign(-128) pushes the
        /// int -1.
        /// </summary>
        static StackObject* Sign_53(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            sbyte @value = (sbyte)typeof(sbyte).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Sign(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Sign(short), returning -1, 0 or 1 as an int.
        /// </summary>
        static StackObject* Sign_54(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            short @value = (short)typeof(short).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Sign(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Sin(double), whose argument is in radians. Sin(Math.PI / 2) gives 1, and an
        /// infinite argument gives NaN.
        /// </summary>
        static StackObject* Sin_55(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @a = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Sin(@a);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Cos(double), in radians. Cos(0) gives 1 and Cos(Math.PI) gives -1; infinity
        /// gives NaN.
        /// </summary>
        static StackObject* Cos_56(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Cos(@d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Tan(double), in radians. Tan(Math.PI / 4) is about 1, and infinity gives
        /// NaN.
        /// </summary>
        static StackObject* Tan_57(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @a = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Tan(@a);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Sinh(double). Sinh(0) gives 0, and large magnitudes overflow to positive or
        /// negative infinity rather than throwing.
        /// </summary>
        static StackObject* Sinh_58(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @value = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Sinh(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Cosh(double). Cosh(0) gives 1, the smallest value it returns for real
        /// input; large magnitudes give positive infinity.
        /// </summary>
        static StackObject* Cosh_59(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @value = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Cosh(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Tanh(double), which stays between -1 and 1. Tanh(0) gives 0, and Tanh(20)
        /// is already 1 at double precision.
        /// </summary>
        static StackObject* Tanh_60(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @value = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Tanh(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Acos(double). Its domain is -1 to 1, and results run from 0 to pi. Acos(1)
        /// gives 0, and an input such as 1.5 gives NaN rather than an exception.
        /// </summary>
        static StackObject* Acos_61(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Acos(@d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Asin(double). It has the same domain of -1 to 1, with results from -pi/2 to
        /// pi/2. Asin(1) gives about 1.5708, and out-of-range input gives NaN.
        /// </summary>
        static StackObject* Asin_62(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Asin(@d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Atan(double), with results from -pi/2 to pi/2. Atan(1) gives about 0.7854,
        /// and positive infinity gives pi/2.
        /// </summary>
        static StackObject* Atan_63(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Atan(@d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Atan2(y, x). Its parameter order puts x last, so x is on top and y one slot
        /// lower. For y = 1 and x = -1 the result is 3pi/4, about 2.356. Reading the slots the
        /// other way would compute Atan2(-1, 1), about -0.785, a different quadrant.
        /// </summary>
        static StackObject* Atan2_64(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // x comes from the top slot and y, read next, from the slot __ret points to.
            double @x = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            double @y = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Atan2(@y, @x);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Exp(double). Exp(0) gives 1 and Exp(1) gives e, about 2.71828. Arguments
        /// above roughly 709.78 overflow to positive infinity.
        /// </summary>
        static StackObject* Exp_65(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Exp(@d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges the one-argument Math.Log(double), the natural logarithm. Log(Math.E) gives 1
        /// and Log(0) gives negative infinity. A negative input gives NaN.
        /// </summary>
        static StackObject* Log_66(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Log(@d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Log10(double). Log10(1000) gives 3 and Log10(0) gives negative infinity;
        /// negative input gives NaN.
        /// </summary>
        static StackObject* Log10_67(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Log10(@d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Pow(x, y). y is the last parameter, so it is on top and read first, and x
        /// comes from the slot below. For x = 2 and y = 3 the result is 8; swapping the offsets
        /// would give 9.
        /// </summary>
        static StackObject* Pow_68(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @y = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            double @x = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            // Pow does not throw for odd inputs: Pow(-8, 1.0 / 3) gives NaN, and Pow(0, -1) gives
            // positive infinity.
            var result_of_this_method = Math.Pow(@x, @y);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Bridges Math.Sqrt(double). Sqrt(16) gives 4, and a negative argument such as -1 gives
        /// NaN rather than an exception. The result is a double written back into the argument's
        /// own slot.
        /// </summary>
        static StackObject* Sqrt_69(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            double @d = (double)typeof(double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Sqrt(@d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }
}
