// Stand-in for Dest.Math (double-precision geometry): a 2D segment from P0 to P1.
namespace Dest.Math
{
    public struct Segment2
    {
        public Vector2D P0;
        public Vector2D P1;

        public Segment2(Vector2D p0, Vector2D p1)
        {
            P0 = p0;
            P1 = p1;
        }
    }
}
