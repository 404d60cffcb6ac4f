// Stand-in for Dest.Math (double-precision geometry): a 2D vector.
using System;

namespace Dest.Math
{
    public struct Vector2D : IEquatable<Vector2D>
    {
        public double x;
        public double y;

        /// <summary>
        /// The constructor sets both components. Operators always build a new value and never
        /// change their operands, while Normalize overwrites the instance it is called on.
        /// </summary>
        public Vector2D(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// A fresh value on each get, so changing the returned copy never alters later results.
        /// </summary>
        public static Vector2D zero { get { return new Vector2D(0.0, 0.0); } }

        public double magnitude
        {
            get { return System.Math.Sqrt(x * x + y * y); }
        }

        public double sqrMagnitude
        {
            get { return x * x + y * y; }
        }

        public Vector2D normalized
        {
            get
            {
                // Lengths at or below Vector3D.Epsilon (1e-10) give zero instead of dividing by a
                // tiny number. Example: (3, 4) has magnitude 5 and becomes (0.6, 0.8).
                double len = magnitude;
                return len > Vector3D.Epsilon ? this / len : zero;
            }
        }

        public void Normalize()
        {
            // Replaces the whole struct; called on a copy, such as a property result, only that
            // copy changes.
            this = normalized;
        }

        public static double Dot(Vector2D a, Vector2D b)
        {
            return a.x * b.x + a.y * b.y;
        }

        public static double Distance(Vector2D a, Vector2D b)
        {
            return (a - b).magnitude;
        }

        /// <summary>The squared distance.</summary>
        public static double DistancePow(Vector2D a, Vector2D b)
        {
            // Skips the square root, so it is cheaper and compares in the same order as Distance.
            // Example: (0, 0) to (3, 4) gives 25, not 5.
            return (a - b).sqrMagnitude;
        }

        public static Vector2D operator +(Vector2D a, Vector2D b)
        {
            return new Vector2D(a.x + b.x, a.y + b.y);
        }

        public static Vector2D operator -(Vector2D a, Vector2D b)
        {
            return new Vector2D(a.x - b.x, a.y - b.y);
        }

        public static Vector2D operator -(Vector2D a)
        {
            return new Vector2D(-a.x, -a.y);
        }

        public static Vector2D operator *(Vector2D a, double d)
        {
            return new Vector2D(a.x * d, a.y * d);
        }

        public static Vector2D operator *(double d, Vector2D a)
        {
            return new Vector2D(a.x * d, a.y * d);
        }

        public static Vector2D operator /(Vector2D a, double d)
        {
            return new Vector2D(a.x / d, a.y / d);
        }

        public static bool operator ==(Vector2D a, Vector2D b)
        {
            // Exact comparison with no tolerance, so (0.1 + 0.2, 0) and (0.3, 0) are not equal.
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Vector2D a, Vector2D b)
        {
            return !(a == b);
        }

        public bool Equals(Vector2D other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Vector2D && this == (Vector2D)obj;
        }

        public override int GetHashCode()
        {
            // Combines the same two fields that == compares.
            return HashCode.Combine(x, y);
        }

        public override string ToString()
        {
            // Each component is rounded to one decimal with the current culture's separator, so
            // the text is for display and does not round-trip.
            return string.Format("({0}, {1})", x.ToString("F1"), y.ToString("F1"));
        }
    }
}
