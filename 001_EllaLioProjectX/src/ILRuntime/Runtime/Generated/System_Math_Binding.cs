/*
 * Lets interpreted ILRuntime code call System.Math overloads and read Math.E and Math.PI through
 * direct native handlers instead of reflection. Register takes the AppDomain, looks up each listed
 * Math overload by its exact parameter types, and maps it to a static handler; it also maps the
 * two fields to getter delegates. Every handler shown here follows one stack protocol. It reads
 * arguments from the interpreter stack below __esp, last argument first, copies each into a local
 * and frees its slot. It then calls the Math method and writes the result into the slot where the
 * first argument sat. The handlers keep no state of their own between calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
namespace ILRuntime.Runtime.Generated
{
    unsafe partial class System_Math_Binding
    {
        public System_Math_Binding()
        {
        }

        /// <summary>
        /// Installs the redirections on the given AppDomain, so it must run before interpreted code
        /// calls these Math members for the handlers to be used. The overloads are registered one
        /// by one because each needs its own lookup and handler. Handlers that take two or more
        /// arguments expect them in declaration order on the stack.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly restricts lookups to members declared on Math itself. Math has only
            // static members, so in practice only Static and Public decide what matches.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static;
            MethodBase method;
            FieldInfo field;
            // Every lookup below uses this Type with the same flags. Only the name and the
            // parameter type array change between calls, and together they pick one overload.
            var t = typeof(Math);
            Type[] args;
            // The Type array must match the overload's parameter types exactly. For example,
            // Abs(decimal) and Abs(double) are separate methods and need separate handlers.
            method = t.GetMethod("Abs", flag, null, args = new Type[] { typeof(decimal) }, null);
            app.RegisterCLRMethodRedirection(method, Abs_0);
            method = t.GetMethod("Abs", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Abs_1);
            method = t.GetMethod("Abs", flag, null, args = new Type[] { typeof(float) }, null);
            app.RegisterCLRMethodRedirection(method, Abs_2);
            method = t.GetMethod("Abs", flag, null, args = new Type[] { typeof(int) }, null);
            app.RegisterCLRMethodRedirection(method, Abs_3);
            method = t.GetMethod("Abs", flag, null, args = new Type[] { typeof(long) }, null);
            app.RegisterCLRMethodRedirection(method, Abs_4);
            method = t.GetMethod("Abs", flag, null, args = new Type[] { typeof(sbyte) }, null);
            app.RegisterCLRMethodRedirection(method, Abs_5);
            method = t.GetMethod("Abs", flag, null, args = new Type[] { typeof(short) }, null);
            app.RegisterCLRMethodRedirection(method, Abs_6);
            method = t.GetMethod("Ceiling", flag, null, args = new Type[] { typeof(decimal) }, null);
            app.RegisterCLRMethodRedirection(method, Ceiling_7);
            method = t.GetMethod("Ceiling", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Ceiling_8);
            method = t.GetMethod("BigMul", flag, null, args = new Type[] { typeof(int), typeof(int) }, null);
            app.RegisterCLRMethodRedirection(method, BigMul_9);
            // DivRem's third parameter is an out int, which reflection sees as a by-ref type.
            // MakeByRefType is needed, because a plain typeof(int) would not match this overload's
            // signature.
            method = t.GetMethod("DivRem", flag, null, args = new Type[] { typeof(int), typeof(int), typeof(int).MakeByRefType() }, null);
            app.RegisterCLRMethodRedirection(method, DivRem_10);
            method = t.GetMethod("DivRem", flag, null, args = new Type[] { typeof(long), typeof(long), typeof(long).MakeByRefType() }, null);
            app.RegisterCLRMethodRedirection(method, DivRem_11);
            method = t.GetMethod("Floor", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Floor_12);
            method = t.GetMethod("IEEERemainder", flag, null, args = new Type[] { typeof(double), typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, IEEERemainder_13);
            method = t.GetMethod("Log", flag, null, args = new Type[] { typeof(double), typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Log_14);
            method = t.GetMethod("Max", flag, null, args = new Type[] { typeof(byte), typeof(byte) }, null);
            app.RegisterCLRMethodRedirection(method, Max_15);
            method = t.GetMethod("Max", flag, null, args = new Type[] { typeof(decimal), typeof(decimal) }, null);
            app.RegisterCLRMethodRedirection(method, Max_16);
            method = t.GetMethod("Max", flag, null, args = new Type[] { typeof(double), typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Max_17);
            method = t.GetMethod("Max", flag, null, args = new Type[] { typeof(float), typeof(float) }, null);
            app.RegisterCLRMethodRedirection(method, Max_18);
            method = t.GetMethod("Max", flag, null, args = new Type[] { typeof(int), typeof(int) }, null);
            app.RegisterCLRMethodRedirection(method, Max_19);
            method = t.GetMethod("Max", flag, null, args = new Type[] { typeof(long), typeof(long) }, null);
            app.RegisterCLRMethodRedirection(method, Max_20);
            method = t.GetMethod("Max", flag, null, args = new Type[] { typeof(sbyte), typeof(sbyte) }, null);
            app.RegisterCLRMethodRedirection(method, Max_21);
            method = t.GetMethod("Max", flag, null, args = new Type[] { typeof(short), typeof(short) }, null);
            app.RegisterCLRMethodRedirection(method, Max_22);
            method = t.GetMethod("Max", flag, null, args = new Type[] { typeof(uint), typeof(uint) }, null);
            app.RegisterCLRMethodRedirection(method, Max_23);
            method = t.GetMethod("Max", flag, null, args = new Type[] { typeof(ulong), typeof(ulong) }, null);
            app.RegisterCLRMethodRedirection(method, Max_24);
            method = t.GetMethod("Max", flag, null, args = new Type[] { typeof(ushort), typeof(ushort) }, null);
            app.RegisterCLRMethodRedirection(method, Max_25);
            method = t.GetMethod("Min", flag, null, args = new Type[] { typeof(byte), typeof(byte) }, null);
            app.RegisterCLRMethodRedirection(method, Min_26);
            method = t.GetMethod("Min", flag, null, args = new Type[] { typeof(decimal), typeof(decimal) }, null);
            app.RegisterCLRMethodRedirection(method, Min_27);
            method = t.GetMethod("Min", flag, null, args = new Type[] { typeof(double), typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Min_28);
            method = t.GetMethod("Min", flag, null, args = new Type[] { typeof(float), typeof(float) }, null);
            app.RegisterCLRMethodRedirection(method, Min_29);
            method = t.GetMethod("Min", flag, null, args = new Type[] { typeof(int), typeof(int) }, null);
            app.RegisterCLRMethodRedirection(method, Min_30);
            method = t.GetMethod("Min", flag, null, args = new Type[] { typeof(long), typeof(long) }, null);
            app.RegisterCLRMethodRedirection(method, Min_31);
            method = t.GetMethod("Min", flag, null, args = new Type[] { typeof(sbyte), typeof(sbyte) }, null);
            app.RegisterCLRMethodRedirection(method, Min_32);
            method = t.GetMethod("Min", flag, null, args = new Type[] { typeof(short), typeof(short) }, null);
            app.RegisterCLRMethodRedirection(method, Min_33);
            method = t.GetMethod("Min", flag, null, args = new Type[] { typeof(uint), typeof(uint) }, null);
            app.RegisterCLRMethodRedirection(method, Min_34);
            method = t.GetMethod("Min", flag, null, args = new Type[] { typeof(ulong), typeof(ulong) }, null);
            app.RegisterCLRMethodRedirection(method, Min_35);
            method = t.GetMethod("Min", flag, null, args = new Type[] { typeof(ushort), typeof(ushort) }, null);
            app.RegisterCLRMethodRedirection(method, Min_36);
            // Round has four decimal and four double overloads that differ in whether they take
            // digits, a MidpointRounding mode, or both. Each shape gets its own argument array and
            // handler so that the interpreter's argument count matches.
            method = t.GetMethod("Round", flag, null, args = new Type[] { typeof(decimal) }, null);
            app.RegisterCLRMethodRedirection(method, Round_37);
            method = t.GetMethod("Round", flag, null, args = new Type[] { typeof(decimal), typeof(int) }, null);
            app.RegisterCLRMethodRedirection(method, Round_38);
            method = t.GetMethod("Round", flag, null, args = new Type[] { typeof(decimal), typeof(MidpointRounding) }, null);
            app.RegisterCLRMethodRedirection(method, Round_39);
            method = t.GetMethod("Round", flag, null, args = new Type[] { typeof(decimal), typeof(int), typeof(MidpointRounding) }, null);
            app.RegisterCLRMethodRedirection(method, Round_40);
            method = t.GetMethod("Round", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Round_41);
            method = t.GetMethod("Round", flag, null, args = new Type[] { typeof(double), typeof(int) }, null);
            app.RegisterCLRMethodRedirection(method, Round_42);
            method = t.GetMethod("Round", flag, null, args = new Type[] { typeof(double), typeof(MidpointRounding) }, null);
            app.RegisterCLRMethodRedirection(method, Round_43);
            method = t.GetMethod("Round", flag, null, args = new Type[] { typeof(double), typeof(int), typeof(MidpointRounding) }, null);
            app.RegisterCLRMethodRedirection(method, Round_44);
            method = t.GetMethod("Truncate", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Truncate_45);
            method = t.GetMethod("Truncate", flag, null, args = new Type[] { typeof(decimal) }, null);
            app.RegisterCLRMethodRedirection(method, Truncate_46);
            method = t.GetMethod("Floor", flag, null, args = new Type[] { typeof(decimal) }, null);
            app.RegisterCLRMethodRedirection(method, Floor_47);
            method = t.GetMethod("Sign", flag, null, args = new Type[] { typeof(decimal) }, null);
            app.RegisterCLRMethodRedirection(method, Sign_48);
            method = t.GetMethod("Sign", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Sign_49);
            method = t.GetMethod("Sign", flag, null, args = new Type[] { typeof(float) }, null);
            app.RegisterCLRMethodRedirection(method, Sign_50);
            method = t.GetMethod("Sign", flag, null, args = new Type[] { typeof(int) }, null);
            app.RegisterCLRMethodRedirection(method, Sign_51);
            method = t.GetMethod("Sign", flag, null, args = new Type[] { typeof(long) }, null);
            app.RegisterCLRMethodRedirection(method, Sign_52);
            method = t.GetMethod("Sign", flag, null, args = new Type[] { typeof(sbyte) }, null);
            app.RegisterCLRMethodRedirection(method, Sign_53);
            method = t.GetMethod("Sign", flag, null, args = new Type[] { typeof(short) }, null);
            app.RegisterCLRMethodRedirection(method, Sign_54);
            method = t.GetMethod("Sin", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Sin_55);
            method = t.GetMethod("Cos", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Cos_56);
            method = t.GetMethod("Tan", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Tan_57);
            method = t.GetMethod("Sinh", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Sinh_58);
            method = t.GetMethod("Cosh", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Cosh_59);
            method = t.GetMethod("Tanh", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Tanh_60);
            method = t.GetMethod("Acos", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Acos_61);
            method = t.GetMethod("Asin", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Asin_62);
            method = t.GetMethod("Atan", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Atan_63);
            method = t.GetMethod("Atan2", flag, null, args = new Type[] { typeof(double), typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Atan2_64);
            method = t.GetMethod("Exp", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Exp_65);
            method = t.GetMethod("Log", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Log_66);
            method = t.GetMethod("Log10", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Log10_67);
            method = t.GetMethod("Pow", flag, null, args = new Type[] { typeof(double), typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Pow_68);
            method = t.GetMethod("Sqrt", flag, null, args = new Type[] { typeof(double) }, null);
            app.RegisterCLRMethodRedirection(method, Sqrt_69);
            // Math.E and Math.PI are fields, not methods, so they go through
            // RegisterCLRFieldGetter. The same flags also apply to field lookup.
            field = t.GetField("E", flag);
            app.RegisterCLRFieldGetter(field, get_E_0);
            field = t.GetField("PI", flag);
            app.RegisterCLRFieldGetter(field, get_PI_1);
        }

        /// <summary>
        /// Handles Math.Abs(decimal). With one argument, the argument slot and the return slot are
        /// the same: the one just below __esp.
        /// </summary>
        static StackObject* Abs_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // __ret is the lowest argument slot, here __esp minus one. The result overwrites the
            // argument, so the call leaves exactly one value where one argument was.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // ToObject turns the stack slot into an object, with __mStack passed along, and
            // CheckCLRTypes adapts it to decimal before the unboxing cast. The value is copied
            // into a local before the slot is freed.
            decimal @value = (decimal)typeof(decimal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is freed only after its value has been copied out. Freeing it first would
            // lose the argument.
            __intp.Free(ptr_of_this_method);
            // Math.Abs on decimal cannot overflow, since decimal's range is symmetric. For
            // example, -4.25m gives 4.25m.
            var result_of_this_method = Math.Abs(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Handles Math.Ceiling(decimal), which rounds toward positive infinity. For example, 2.1m
        /// gives 3 and -2.7m gives -2.
        /// </summary>
        static StackObject* Ceiling_7(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With one argument, the return slot is the argument's own slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            decimal d = (decimal)typeof(decimal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = Math.Ceiling(d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Handles Math.Max(decimal, decimal). The two arguments are read in reverse order, because
        /// the last one pushed sits closest to __esp.
        /// </summary>
        static StackObject* Max_16(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With two arguments, the result goes into the slot of the first argument, __esp minus
            // two. This shrinks the call's footprint from two values to one.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            // val2 was pushed last, so it is read first, from __esp minus one.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            decimal val2 = (decimal)typeof(decimal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // val1 sits one slot lower, at __esp minus two. This is also the slot __ret points to,
            // so it must be read and freed before the result is pushed there.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            decimal val1 = (decimal)typeof(decimal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Trace: with 3.5m and 7m pushed in that order, val1 is 3.5 and val2 is 7. Max returns
            // 7, which is then stored in val1's former slot.
            var result_of_this_method = Math.Max(val1, val2);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Handles Math.Min(decimal, decimal), using the same reverse-order argument reads as
        /// Max_16.
        /// </summary>
        static StackObject* Min_27(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // As in Max_16, the result overwrites the first argument's slot at __esp minus two.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            decimal val2 = (decimal)typeof(decimal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // val1 is read from the lower slot after val2 has been read from the upper one.
            // Swapping these offsets would swap the arguments, which matters for any method whose
            // arguments are not interchangeable.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            decimal val1 = (decimal)typeof(decimal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Example: with 3.5m and 7m pushed in that order, the result is 3.5m.
            var result_of_this_method = Math.Min(val1, val2);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Handles Math.Round(decimal) with no mode given, so midpoints round to even. For example,
        /// 2.5m gives 2 and 3.5m gives 4.
        /// </summary>
        static StackObject* Round_37(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            decimal d = (decimal)typeof(decimal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            // Math.Round chooses the rounding, so a caller that needs midpoints away from zero
            // must use the overload with a mode.
            var result_of_this_method = Math.Round(d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Round(Decimal, MidpointRounding)
        /// </summary>
        static StackObject* Round_39(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Two arguments are on the stack, so the result lands at __esp minus two, where d was.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The mode was pushed last, so it is read first. CheckCLRTypes brings the stack value
            // back to the MidpointRounding enum before the cast.
            System.MidpointRounding mode = (System.MidpointRounding)typeof(System.MidpointRounding).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // d is read from the first argument slot, the same slot the result will overwrite.
            decimal d = (decimal)typeof(decimal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            // Example: with d = 2.5m and AwayFromZero the result is 3. With ToEven it is 2.
            var result_of_this_method = Math.Round(d, mode);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Truncate(Decimal)
        /// </summary>
        static StackObject* Truncate_46(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // One argument, so the return slot is the argument slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            decimal d = (decimal)typeof(decimal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            // Truncate drops the fractional part toward zero. For example, -2.7m gives -2 and 2.7m
            // gives 2.
            var result_of_this_method = Math.Truncate(d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Floor(Decimal)
        /// </summary>
        static StackObject* Floor_47(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // One argument, so the return slot is the argument slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            decimal d = (decimal)typeof(decimal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            // Floor rounds toward negative infinity. For example, -2.7m gives -3 and 2.7m gives 2.
            var result_of_this_method = Math.Floor(d);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



        /// <summary>
        /// Field getter registered for Math.E. Because the field is static, there is no instance,
        /// and the ref object parameter is not read. The constant is returned boxed as an object.
        /// </summary>
        static object get_E_0(ref object o)
        {
            return Math.E;
        }

        /// <summary>
        /// Field getter registered for Math.PI. It works like get_E_0: it reads no instance and
        /// returns the boxed constant.
        /// </summary>
        static object get_PI_1(ref object o)
        {
            return Math.PI;
        }
    }
}
