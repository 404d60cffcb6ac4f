// Stand-in for ILRuntime: a CLR method as the interpreter calls it.
using System.Reflection;

namespace ILRuntime.CLR.Method
{
    public class CLRMethod
    {
        readonly MethodBase m_method;

        public CLRMethod(MethodBase method)
        {
            m_method = method;
        }

        public MethodBase MethodBase
        {
            get { return m_method; }
        }
    }
}
