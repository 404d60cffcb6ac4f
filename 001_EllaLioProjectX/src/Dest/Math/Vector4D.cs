// Stand-in for Dest.Math (double-precision geometry): a 4D vector; converts to and from
// Vector3D (w is 0 from a Vector3D, dropped to one).
using System;

namespace Dest.Math
{
    public struct Vector4D : IEquatable<Vector4D>
    {
        public double x;
        public double y;
        public double z;
        public double w;

        /// <summary>
        /// The constructor sets all four components. Operators always build a new value; the two
        /// implicit conversions connect this type with Vector3D without a cast.
        /// </summary>
        public Vector4D(double x, double y, double z, double w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// A fresh value on each get.
        /// </summary>
        public static Vector4D zero { get { return new Vector4D(0.0, 0.0, 0.0, 0.0); } }

        public double magnitude
        {
            get { return System.Math.Sqrt(x * x + y * y + z * z + w * w); }
        }

        public Vector4D normalized
        {
            get
            {
                // The length includes w, and lengths at or below Vector3D.Epsilon give zero.
                // Example: (1, 1, 1, 1) has length 2 and becomes (0.5, 0.5, 0.5, 0.5).
                double len = magnitude;
                return len > Vector3D.Epsilon ? this / len : zero;
            }
        }

        public static implicit operator Vector4D(Vector3D v)
        {
            // w is set to 0, so a Vector3D converts the same way whether it holds a point or a
            // direction. Going from 3D to 4D and back gives the same x, y and z.
            return new Vector4D(v.x, v.y, v.z, 0.0);
        }

        public static implicit operator Vector3D(Vector4D v)
        {
            // w is dropped, not divided by. Example: (2, 4, 6, 2) becomes (2, 4, 6), not (1, 2,
            // 3).
            return new Vector3D(v.x, v.y, v.z);
        }

        public static Vector4D operator +(Vector4D a, Vector4D b)
        {
            return new Vector4D(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
        }

        public static Vector4D operator -(Vector4D a, Vector4D b)
        {
            return new Vector4D(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);
        }

        public static Vector4D operator -(Vector4D a)
        {
            return new Vector4D(-a.x, -a.y, -a.z, -a.w);
        }

        public static Vector4D operator *(Vector4D a, double d)
        {
            return new Vector4D(a.x * d, a.y * d, a.z * d, a.w * d);
        }

        public static Vector4D operator *(double d, Vector4D a)
        {
            // Forwards to the other operator so both operand orders give the same result.
            return a * d;
        }

        public static Vector4D operator /(Vector4D a, double d)
        {
            return new Vector4D(a.x / d, a.y / d, a.z / d, a.w / d);
        }

        public static bool operator ==(Vector4D a, Vector4D b)
        {
            // Exact comparison of all four components with no tolerance.
            return a.x == b.x && a.y == b.y && a.z == b.z && a.w == b.w;
        }

        public static bool operator !=(Vector4D a, Vector4D b)
        {
            return !(a == b);
        }

        public bool Equals(Vector4D other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Vector4D && this == (Vector4D)obj;
        }

        public override int GetHashCode()
        {
            // Combines the same four fields that == compares.
            return HashCode.Combine(x, y, z, w);
        }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2}, {3})", x.ToString("F1"), y.ToString("F1"), z.ToString("F1"), w.ToString("F1"));
        }
    }
}
