// Stand-in for ILRuntime: the interpreter as the CLR bindings see it, the stack arithmetic and the
// slots' push and free.
using System.Collections.Generic;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Intepreter
{
    public unsafe class ILIntepreter
    {
        readonly Enviorment.AppDomain m_domain;
        readonly List<object> m_managedStack = new List<object>();

        public ILIntepreter(Enviorment.AppDomain domain)
        {
            m_domain = domain;
        }

        public Enviorment.AppDomain AppDomain
        {
            get { return m_domain; }
        }

        public IList<object> ManagedStack
        {
            get { return m_managedStack; }
        }

        public static StackObject* Minus(StackObject* a, int b)
        {
            return a - b;
        }

        /// <summary>Puts obj into the slot at esp and returns the slot above it.</summary>
        public static StackObject* PushObject(StackObject* esp, IList<object> mStack, object obj, bool isBox = false)
        {
            StackObject.Store(esp, mStack, obj);
            return esp + 1;
        }

        /// <summary>Empties a slot; an object it held is dropped from the managed stack.</summary>
        public void Free(StackObject* esp)
        {
            if (esp->ObjectType == ObjectTypes.Object)
            {
                int index = esp->Value;
                if (index == m_managedStack.Count - 1)
                {
                    m_managedStack.RemoveAt(index);
                }
                else if (index >= 0 && index < m_managedStack.Count)
                {
                    m_managedStack[index] = null;
                }
            }
            esp->ObjectType = ObjectTypes.Null;
            esp->Value = 0;
            esp->ValueLow = 0;
        }
    }
}
