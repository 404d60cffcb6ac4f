// Stand-in for Dest.Math (double-precision geometry): static helpers on Vector3D.
namespace Dest.Math
{
    public static class Vector3Dex
    {
        /// <summary>The length of v, as v.magnitude gives it.</summary>
        public static double Length(Vector3D v)
        {
            return System.Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
        }
    }
}
