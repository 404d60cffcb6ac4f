// Stand-in for ILRuntime: a binding that makes an array of a CLR type for interpreted code.
namespace ILRuntime.Runtime.Enviorment
{
    public delegate object CLRCreateArrayInstanceDelegate(int size);
}
