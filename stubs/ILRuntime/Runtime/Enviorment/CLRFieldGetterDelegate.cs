// Stand-in for ILRuntime: a binding that reads a CLR field without reflection.
namespace ILRuntime.Runtime.Enviorment
{
    public delegate object CLRFieldGetterDelegate(ref object target);
}
