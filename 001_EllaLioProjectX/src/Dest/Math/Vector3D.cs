// Stand-in for Dest.Math (double-precision geometry): a 3D vector.
using System;

namespace Dest.Math
{
    [Serializable]
    public struct Vector3D : IEquatable<Vector3D>
    {
        /// <summary>
        /// The shared zero threshold: Normalize, AngleForRad, IsSameDirection and MoveTowards test
        /// against it here, and the normalized properties of Vector2D and Vector4D test against it
        /// too.
        /// </summary>
        public const double Epsilon = 1e-10;

        public double x;
        public double y;
        public double z;

        public Vector3D(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3D zero { get { return new Vector3D(0.0, 0.0, 0.0); } }
        /// <summary>
        /// Axes run up along +y, right along +x and forward along +z; each get returns a new value.
        /// </summary>
        public static Vector3D up { get { return new Vector3D(0.0, 1.0, 0.0); } }
        public static Vector3D right { get { return new Vector3D(1.0, 0.0, 0.0); } }
        public static Vector3D forward { get { return new Vector3D(0.0, 0.0, 1.0); } }

        public double magnitude
        {
            get { return System.Math.Sqrt(x * x + y * y + z * z); }
        }

        public double sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        /// <summary>
        /// Gives magnitude, the same formula that Vector3Dex.Length computes.
        /// </summary>
        public double Length()
        {
            return magnitude;
        }

        public Vector3D normalized
        {
            get { return Normalize(this); }
        }

        public void Normalize()
        {
            this = Normalize(this);
        }

        public static Vector3D Normalize(Vector3D value)
        {
            double len = value.magnitude;
            // Lengths at or below Epsilon give zero instead of NaN or huge components. Example:
            // (0, 0, 2) has length 2 and becomes (0, 0, 1).
            if (len > Epsilon)
            {
                return value / len;
            }
            return zero;
        }

        public static double Dot(Vector3D a, Vector3D b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3D Cross(Vector3D a, Vector3D b)
        {
            // Right-handed component formula. Example: Cross(right, up) gives (0, 0, 1), which is
            // forward.
            return new Vector3D(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static double Magnitude(Vector3D v)
        {
            return v.magnitude;
        }

        public static double SqrMagnitude(Vector3D v)
        {
            return v.sqrMagnitude;
        }

        public static double Distance(Vector3D a, Vector3D b)
        {
            return (a - b).magnitude;
        }

        /// <summary>
        /// The distance computed without squaring the components, so coordinates too large to
        /// square (galaxy scale) still give a finite result.
        /// </summary>
        public static double DistanceEx(Vector3D a, Vector3D b)
        {
            double dx = System.Math.Abs(a.x - b.x);
            double dy = System.Math.Abs(a.y - b.y);
            double dz = System.Math.Abs(a.z - b.z);
            // Dividing by the largest difference keeps every scaled component within [0, 1], so
            // the squares cannot overflow. Example: differences of (1e200, 1e200, 0) scale to (1,
            // 1, 0) and give 1e200 times the square root of 2, where squaring first would give
            // infinity.
            double max = System.Math.Max(dx, System.Math.Max(dy, dz));
            // A zero max returns 0 to avoid 0/0, and an infinite max is returned as is to avoid
            // infinity/infinity; both would otherwise give NaN.
            if (max == 0.0 || double.IsInfinity(max))
            {
                return max;
            }
            dx /= max;
            dy /= max;
            dz /= max;
            return max * System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>The squared distance.</summary>
        public static double DistancePow(Vector3D a, Vector3D b)
        {
            return (a - b).sqrMagnitude;
        }

        /// <summary>
        /// A cheap range test: true when point lies in the axis-aligned cube of half size range
        /// around center (every point within range of center does).
        /// </summary>
        public static bool IsInRangeSimilar(Vector3D point, Vector3D center, double range)
        {
            // Each axis is checked on its own, so corners up to range times the square root of 3
            // away also pass. Example: range 10 and offset (10, 10, 10), about 17.3 away, returns
            // true.
            return System.Math.Abs(point.x - center.x) <= range
                && System.Math.Abs(point.y - center.y) <= range
                && System.Math.Abs(point.z - center.z) <= range;
        }

        /// <summary>The angle between two vectors in radians, 0 when either is zero.</summary>
        public static double AngleForRad(Vector3D from, Vector3D to)
        {
            double denom = from.magnitude * to.magnitude;
            // Guards the division; if either vector is near zero the angle is reported as 0.
            if (denom < Epsilon)
            {
                return 0.0;
            }
            double cos = Dot(from, to) / denom;
            // Rounding can push the cosine just past 1 or -1, where Acos returns NaN, so it is
            // clamped first.
            return System.Math.Acos(System.Math.Max(-1.0, System.Math.Min(1.0, cos)));
        }

        /// <summary>True when both vectors are non-zero and point the same way (within 1e-4 of the
        /// cosine).</summary>
        public static bool IsSameDirection(Vector3D a, Vector3D b)
        {
            double denom = a.magnitude * b.magnitude;
            if (denom < Epsilon)
            {
                return false;
            }
            // A cosine of at least 0.9999 means the vectors are within about 0.81 degrees of each
            // other. Opposite or perpendicular vectors fail.
            return Dot(a, b) / denom >= 1.0 - 1e-4;
        }

        /// <summary>A unit vector perpendicular to v (zero when v is zero).</summary>
        public static Vector3D GetNormalizedVerticalVector(Vector3D v)
        {
            double ax = System.Math.Abs(v.x);
            double ay = System.Math.Abs(v.y);
            double az = System.Math.Abs(v.z);
            Vector3D other;
            // Crosses v with the axis on which v has the smallest absolute part, so the two are
            // far from parallel. Example: v = (0, 5, 1) picks right, and the cross is (0, 1, -5),
            // whose dot product with v is 0.
            if (ax <= ay && ax <= az)
            {
                other = right;
            }
            else if (ay <= az)
            {
                other = up;
            }
            else
            {
                other = forward;
            }
            return Cross(v, other).normalized;
        }

        public static Vector3D MoveTowards(Vector3D current, Vector3D target, double maxDistanceDelta)
        {
            Vector3D delta = target - current;
            double dist = delta.magnitude;
            // Returns target when it lies within one step, and also when current and target
            // coincide, which keeps the division by dist away from zero. Example: from (0, 0, 0)
            // toward (10, 0, 0) with a step of 3 gives (3, 0, 0).
            if (dist <= maxDistanceDelta || dist < Epsilon)
            {
                return target;
            }
            return current + delta / dist * maxDistanceDelta;
        }

        public static Vector3D operator +(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3D operator -(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3D operator -(Vector3D a)
        {
            return new Vector3D(-a.x, -a.y, -a.z);
        }

        public static Vector3D operator *(Vector3D a, double d)
        {
            return new Vector3D(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3D operator *(double d, Vector3D a)
        {
            return new Vector3D(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3D operator /(Vector3D a, double d)
        {
            return new Vector3D(a.x / d, a.y / d, a.z / d);
        }

        public static bool operator ==(Vector3D a, Vector3D b)
        {
            // Exact comparison with no tolerance, like Vector2D.
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3D a, Vector3D b)
        {
            return !(a == b);
        }

        public bool Equals(Vector3D other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Vector3D && this == (Vector3D)obj;
        }

        public override int GetHashCode()
        {
            // Combines the same three fields that == compares.
            return HashCode.Combine(x, y, z);
        }

        public override string ToString()
        {
            // One decimal per component in the current culture, for display only.
            return string.Format("({0}, {1}, {2})", x.ToString("F1"), y.ToString("F1"), z.ToString("F1"));
        }
    }
}
