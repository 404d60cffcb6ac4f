// Stand-in for ILRuntime: what a slot of the interpreter stack holds.
namespace ILRuntime.Runtime.Stack
{
    public enum ObjectTypes
    {
        Null,
        Integer,
        Long,
        Float,
        Double,
        Object,
    }
}
