// Stand-in for Dest.Math (double-precision geometry): the plane Dot(Normal, X) = Constant, with a
// unit Normal.
namespace Dest.Math
{
    public struct Plane3
    {
        public Vector3D Normal;
        public double Constant;

        public Plane3(Vector3D normal, Vector3D point)
        {
            Normal = normal.normalized;
            Constant = Vector3D.Dot(Normal, point);
        }

        public Plane3(Vector3D normal, double constant)
        {
            Normal = normal.normalized;
            Constant = constant;
        }

        /// <summary>Positive on the side the normal points to.</summary>
        public double SignedDistanceTo(Vector3D point)
        {
            return Vector3D.Dot(Normal, point) - Constant;
        }

        /// <summary>The part of vector that lies in the plane.</summary>
        public Vector3D ProjectVector(Vector3D vector)
        {
            return vector - Normal * Vector3D.Dot(Normal, vector);
        }
    }
}
