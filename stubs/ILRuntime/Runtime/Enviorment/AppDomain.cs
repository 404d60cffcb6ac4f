// Stand-in for ILRuntime: the hotfix app domain. It loads the hotfix assembly's bytes (as a CLR
// assembly, since nothing is interpreted here), keeps the CLR bindings registered with it and runs
// a call through a registered redirection over a real interpreter stack.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Enviorment
{
    public class AppDomain
    {
        readonly DelegateManager m_delegateManager = new DelegateManager();
        readonly Dictionary<MethodBase, CLRRedirectionDelegate> m_redirections = new Dictionary<MethodBase, CLRRedirectionDelegate>();
        readonly Dictionary<FieldInfo, CLRFieldGetterDelegate> m_fieldGetters = new Dictionary<FieldInfo, CLRFieldGetterDelegate>();

        public DelegateManager DelegateManager
        {
            get { return m_delegateManager; }
        }

        public void RegisterCLRMethodRedirection(MethodBase mi, CLRRedirectionDelegate func)
        {
            // The generated bindings look their methods up by signature; one that the running
            // framework lacks comes back null and has nothing to redirect.
            if (mi == null)
            {
                return;
            }
            m_redirections[mi] = func;
        }

        public void RegisterCLRFieldGetter(FieldInfo f, CLRFieldGetterDelegate getter)
        {
            if (f == null)
            {
                return;
            }
            m_fieldGetters[f] = getter;
        }

        /// <summary>Reads a field through its registered getter, or by reflection without one.</summary>
        public object GetFieldValue(FieldInfo f, object target)
        {
            CLRFieldGetterDelegate getter;
            if (m_fieldGetters.TryGetValue(f, out getter))
            {
                return getter(ref target);
            }
            return f.GetValue(target);
        }

        public Assembly LoadAssembly(Stream stream, Stream symbol = null)
        {
            byte[] image = ReadAll(stream);
            byte[] symbols = symbol != null ? ReadAll(symbol) : null;
            Assembly assembly = symbols != null ? Assembly.Load(image, symbols) : Assembly.Load(image);
            return assembly;
        }

        /// <summary>
        /// Calls a CLR method; one with a registered redirection runs through it: the arguments
        /// are pushed on an interpreter stack and the result is read from the return slot.
        /// </summary>
        public unsafe object Invoke(MethodBase method, object instance, params object[] p)
        {
            CLRRedirectionDelegate redirect;
            if (!m_redirections.TryGetValue(method, out redirect))
            {
                return method.Invoke(instance, p);
            }
            bool hasThis = !method.IsStatic;
            int count = (p == null ? 0 : p.Length) + (hasThis ? 1 : 0);
            StackObject* stack = stackalloc StackObject[count + 2];
            var intp = new ILIntepreter(this);
            IList<object> mStack = intp.ManagedStack;
            StackObject* esp = stack;
            if (hasThis)
            {
                esp = ILIntepreter.PushObject(esp, mStack, instance);
            }
            if (p != null)
            {
                foreach (object arg in p)
                {
                    esp = ILIntepreter.PushObject(esp, mStack, arg);
                }
            }
            StackObject* ret = redirect(intp, esp, mStack, new CLRMethod(method), method.IsConstructor);
            var info = method as MethodInfo;
            if (info != null && info.ReturnType == typeof(void))
            {
                return null;
            }
            object result = StackObject.ToObject(ret - 1, this, mStack);
            Type returnType = info != null ? info.ReturnType : method.DeclaringType;
            return CLR.Utils.Extensions.CheckCLRTypes(returnType, result);
        }

        static byte[] ReadAll(Stream stream)
        {
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
