/*
 * Formation shapes; None, value 0, is the default for an unset field.
 */
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    public enum FormationType
    {
        None,
        Default,
        Ellipsoid,
        WildGoose,
        SquareMatrix,
    }
}
