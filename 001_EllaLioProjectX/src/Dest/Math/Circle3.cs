// Stand-in for Dest.Math (double-precision geometry): a circle in space, in the plane through
// Center spanned by the unit axes Axis0 and Axis1 (Normal = Axis0 x Axis1).
namespace Dest.Math
{
    public struct Circle3
    {
        public Vector3D Center;
        public Vector3D Axis0;
        public Vector3D Axis1;
        public Vector3D Normal;
        public double Radius;

        public Circle3(Vector3D center, Vector3D normal, double radius)
        {
            Center = center;
            Normal = normal.normalized;
            Axis0 = Vector3D.GetNormalizedVerticalVector(Normal);
            Axis1 = Vector3D.Cross(Normal, Axis0);
            Radius = radius;
        }

        /// <summary>The point of the circle at angle t (radians) from Axis0 toward Axis1.</summary>
        public Vector3D Eval(double t)
        {
            return Center + Radius * (System.Math.Cos(t) * Axis0 + System.Math.Sin(t) * Axis1);
        }
    }
}
