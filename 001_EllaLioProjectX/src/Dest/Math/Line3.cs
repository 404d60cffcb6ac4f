// Stand-in for Dest.Math (double-precision geometry): the line Center + t * Direction.
namespace Dest.Math
{
    public struct Line3
    {
        public Vector3D Center;
        public Vector3D Direction;

        public Line3(Vector3D center, Vector3D direction)
        {
            Center = center;
            Direction = direction;
        }

        public Vector3D Eval(double t)
        {
            return Center + Direction * t;
        }
    }
}
