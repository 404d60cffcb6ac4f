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

        public AAB2(ref Vector2D min, ref Vector2D max)
        {
            Min = min;
            Max = max;
        }

        public bool Contains(Vector2D point)
        {
            return point.x >= Min.x && point.x <= Max.x && point.y >= Min.y && point.y <= Max.y;
        }
    }
}
