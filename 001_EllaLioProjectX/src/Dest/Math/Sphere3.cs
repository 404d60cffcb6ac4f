// Stand-in for Dest.Math (double-precision geometry): a sphere.
namespace Dest.Math
{
    public struct Sphere3
    {
        public Vector3D Center;
        public double Radius;

        public Sphere3(Vector3D center, double radius)
        {
            Center = center;
            Radius = radius;
        }
    }
}
