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

        public string Name
        {
            get { return m_method.Name; }
        }

        public MethodBase MethodBase
        {
            get { return m_method; }
        }

        public bool IsStatic
        {
            get { return m_method.IsStatic; }
        }

        public int ParameterCount
        {
            get { return m_method.GetParameters().Length; }
        }

        public bool HasThis
        {
            get { return !m_method.IsStatic && !m_method.IsConstructor; }
        }
    }
}
