// Stand-in for Dest.Math (double-precision geometry): a circle in the plane.
namespace Dest.Math
{
    public struct Circle2
    {
        public Vector2D Center;
        public double Radius;

        public Circle2(ref Vector2D center, double radius)
        {
            Center = center;
            Radius = radius;
        }
    }
}
