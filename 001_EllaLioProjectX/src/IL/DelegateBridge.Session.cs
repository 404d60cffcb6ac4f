using System.Collections.Generic;

namespace IL
{
    /// <summary>
    /// The session calls of generic game methods, which have no fixed __Gen_Delegate_ImpN shape:
    /// InvokeSessionStart opens a session, InParam adds the arguments in order (the instance
    /// first), Invoke(resultCount) calls the replacement with them, and InvokeSessionEnd or
    /// InvokeSessionEndWithResult closes the session. Sessions nest, so a replacement may call
    /// back into a bridged method, this one included.
    /// </summary>
    public partial class DelegateBridge
    {
        private sealed class InvokeSession
        {
            public readonly List<object> m_args = new List<object>();
            public object m_result;
            public bool m_hasResult;
        }

        private readonly Stack<InvokeSession> m_sessions = new Stack<InvokeSession>();

        public void InvokeSessionStart()
        {
            m_sessions.Push(new InvokeSession());
        }

        public void InParam<T>(T p)
        {
            m_sessions.Peek().m_args.Add(p);
        }

        /// <summary>
        /// Calls the replacement with the session's arguments; resultCount is 1 when the game
        /// method returns a value, which InvokeSessionEndWithResult then gives back.
        /// </summary>
        public void Invoke(int resultCount)
        {
            InvokeSession session = m_sessions.Peek();
            object result = Invoke(session.m_args.ToArray());
            if (resultCount > 0)
            {
                session.m_result = result;
                session.m_hasResult = true;
            }
        }

        public void InvokeSessionEnd()
        {
            m_sessions.Pop();
        }

        public T InvokeSessionEndWithResult<T>()
        {
            InvokeSession session = m_sessions.Pop();
            return session.m_hasResult ? Convert<T>(session.m_result) : default(T);
        }
    }
}
