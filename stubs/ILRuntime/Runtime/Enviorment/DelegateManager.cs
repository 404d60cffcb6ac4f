// Stand-in for ILRuntime: the registry of delegate shapes (Action<...>, Func<...>) that
// interpreted code may hand to CLR code.
using System;
using System.Collections.Generic;

namespace ILRuntime.Runtime.Enviorment
{
    public class DelegateManager
    {
        readonly HashSet<Type> m_registered = new HashSet<Type>();

        public bool IsRegistered(Type delegateType)
        {
            return m_registered.Contains(delegateType);
        }

        /// <summary>
        /// This stub only records the delegate type in a set; ILRuntime's manager also builds the
        /// adapter that turns an interpreted method into such a delegate.
        /// </summary>
        public void RegisterMethodDelegate<T1>()
        {
            m_registered.Add(typeof(Action<T1>));
        }

        public void RegisterMethodDelegate<T1, T2>()
        {
            m_registered.Add(typeof(Action<T1, T2>));
        }

        public void RegisterMethodDelegate<T1, T2, T3>()
        {
            m_registered.Add(typeof(Action<T1, T2, T3>));
        }

        public void RegisterMethodDelegate<T1, T2, T3, T4>()
        {
            m_registered.Add(typeof(Action<T1, T2, T3, T4>));
        }

        public void RegisterFunctionDelegate<TResult>()
        {
            m_registered.Add(typeof(Func<TResult>));
        }

        public void RegisterFunctionDelegate<T1, TResult>()
        {
            m_registered.Add(typeof(Func<T1, TResult>));
        }

        public void RegisterFunctionDelegate<T1, T2, TResult>()
        {
            m_registered.Add(typeof(Func<T1, T2, TResult>));
        }

        public void RegisterFunctionDelegate<T1, T2, T3, TResult>()
        {
            m_registered.Add(typeof(Func<T1, T2, T3, TResult>));
        }

        public void RegisterFunctionDelegate<T1, T2, T3, T4, TResult>()
        {
            m_registered.Add(typeof(Func<T1, T2, T3, T4, TResult>));
        }
    }
}
