// Stand-in for Dest.Math (double-precision geometry): an axis-aligned box in the plane.
namespace Dest.Math
{
    public struct AAB2
    {
        public Vector2D Min;
        public Vector2D Max;

        public AAB2(double xMin, double xMax, double yMin, double yMax)
        {
            Min = new Vector2D(System.Math.Min(xMin, xMax), System.Math.Min(yMin, yMax));
            Max = new Vector2D(System.Math.Max(xMin, xMax), System.Math.Max(yMin, yMax));
        }
    }
}
