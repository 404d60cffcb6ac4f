// Stand-in for Dest.Math (double-precision geometry): a rotation quaternion; angles are in degrees
// and Euler angles rotate about z, then x, then y.
using System;

namespace Dest.Math
{
    /// <summary>
    /// x, y and z form the vector part and w the scalar part. == tests whether the four-component
    /// dot exceeds 1 - 1e-12, while Equals and GetHashCode use exact components.
    /// </summary>
    public struct Quaternion : IEquatable<Quaternion>
    {
        public double x;
        public double y;
        public double z;
        public double w;

        public Quaternion(double x, double y, double z, double w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// (0, 0, 0, 1) is the no-rotation quaternion, which several methods here also return for
        /// degenerate input.
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(0.0, 0.0, 0.0, 1.0); } }

        public static Quaternion AngleAxis(double angle, Vector3D axis)
        {
            Vector3D n = axis.normalized;
            // A zero axis has no direction, so no rotation is made.
            if (n == Vector3D.zero)
            {
                return identity;
            }
            // Half the angle, in radians: 90 degrees about (0, 1, 0) gives sin = cos = 0.7071 and
            // the quaternion (0, 0.7071, 0, 0.7071).
            double half = angle * Mathex.Deg2Rad * 0.5;
            double s = System.Math.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, System.Math.Cos(half));
        }

        public static Quaternion Euler(double x, double y, double z)
        {
            // Products apply right to left, so a vector is turned about forward (z) first, then
            // about right (x), then about up (y).
            return AngleAxis(y, Vector3D.up) * AngleAxis(x, Vector3D.right) * AngleAxis(z, Vector3D.forward);
        }

        public static Quaternion Euler(Vector3D euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        /// <summary>The Euler angles in degrees, each in [0, 360).</summary>
        public Vector3D eulerAngles
        {
            get
            {
                Quaternion q = Normalize(this);
                // Rows of the rotation matrix needed for the z-x-y decomposition.
                double m12 = 2.0 * (q.y * q.z - q.w * q.x);
                // In the z-x-y order, matrix entry m12 is -sin(x), so x comes straight from it.
                double sinX = -m12;
                double ex;
                double ey;
                double ez;
                // Away from +-90 degrees on x, y and z follow from atan2 of matrix entries.
                // Example: 90 degrees about (0, 1, 0) gives m12 = 0, m02 = 1, m22 = 0, m10 = 0 and
                // m11 = 1, so the angles are (0, 90, 0).
                if (System.Math.Abs(sinX) < 0.9999999)
                {
                    ex = System.Math.Asin(sinX);
                    double m02 = 2.0 * (q.x * q.z + q.w * q.y);
                    double m22 = 1.0 - 2.0 * (q.x * q.x + q.y * q.y);
                    double m10 = 2.0 * (q.x * q.y + q.w * q.z);
                    double m11 = 1.0 - 2.0 * (q.x * q.x + q.z * q.z);
                    ey = System.Math.Atan2(m02, m22);
                    ez = System.Math.Atan2(m10, m11);
                }
                else
                {
                    // Gimbal lock: x is +-90 degrees and only y - z (or y + z) is fixed; z is put at 0.
                    ex = System.Math.PI * 0.5 * System.Math.Sign(sinX);
                    double m20 = 2.0 * (q.x * q.z - q.w * q.y);
                    double m00 = 1.0 - 2.0 * (q.y * q.y + q.z * q.z);
                    ey = System.Math.Atan2(-m20, m00);
                    ez = 0.0;
                }
                // Each angle is wrapped, so -90 comes back as 270.
                return new Vector3D(WrapDegrees(ex * Mathex.Rad2Deg), WrapDegrees(ey * Mathex.Rad2Deg), WrapDegrees(ez * Mathex.Rad2Deg));
            }
        }

        static double WrapDegrees(double angle)
        {
            // The remainder keeps the sign of angle, so -30 stays -30 and is then shifted to 330.
            angle %= 360.0;
            if (angle < 0.0)
            {
                angle += 360.0;
            }
            // A tiny negative angle plus 360 can round to exactly 360, which maps to 0. Adding 0.0
            // turns -0.0 into 0.
            return angle >= 360.0 ? 0.0 : angle + 0.0;
        }

        /// <summary>The rotation as an angle in degrees, in [0, 360), about a unit axis.</summary>
        public void ToAngleAxis(out double angle, out Vector3D axis)
        {
            Quaternion q = Normalize(this);
            // Clamping keeps Acos defined when rounding goes just past +-1. Example: (0, 0.7071,
            // 0, 0.7071) gives angle 90 and s = 0.7071, so the axis is (0, 1, 0).
            double w = System.Math.Max(-1.0, System.Math.Min(1.0, q.w));
            angle = 2.0 * System.Math.Acos(w) * Mathex.Rad2Deg;
            double s = System.Math.Sqrt(1.0 - w * w);
            // With no rotation the axis is undefined, and right is returned.
            axis = s < 1e-9 ? Vector3D.right : new Vector3D(q.x / s, q.y / s, q.z / s);
        }

        public static Quaternion FromToRotation(Vector3D fromDirection, Vector3D toDirection)
        {
            Vector3D from = fromDirection.normalized;
            Vector3D to = toDirection.normalized;
            if (from == Vector3D.zero || to == Vector3D.zero)
            {
                return identity;
            }
            double d = Vector3D.Dot(from, to);
            // Directions that are nearly the same need no turn.
            if (d >= 1.0 - 1e-12)
            {
                return identity;
            }
            if (d <= -1.0 + 1e-12)
            {
                // For opposite directions, any axis perpendicular to from works, turned through
                // half a circle.
                return AngleAxis(180.0, Vector3D.GetNormalizedVerticalVector(from));
            }
            Vector3D c = Vector3D.Cross(from, to);
            // The cross product in x, y, z with (1 + d) in w, normalized, is the rotation through
            // the angle between the directions. From (1, 0, 0) to (0, 1, 0) gives (0, 0, 1, 1),
            // then (0, 0, 0.7071, 0.7071), which is 90 degrees about z.
            return Normalize(new Quaternion(c.x, c.y, c.z, 1.0 + d));
        }

        public static Quaternion LookRotation(Vector3D forward)
        {
            return LookRotation(forward, Vector3D.up);
        }

        /// <summary>The rotation whose forward (z) is forward and whose up lies toward upwards.</summary>
        public static Quaternion LookRotation(Vector3D forward, Vector3D upwards)
        {
            Vector3D f = forward.normalized;
            if (f == Vector3D.zero)
            {
                return identity;
            }
            // Right is upwards x forward. It vanishes when the two are parallel or upwards is
            // zero.
            Vector3D r = Vector3D.Cross(upwards, f).normalized;
            if (r == Vector3D.zero)
            {
                // forward is parallel to up: any right axis perpendicular to it does.
                return FromToRotation(Vector3D.forward, f);
            }
            // Up is forward x right, so right, up and forward are orthonormal. Forward (0, 0, 1)
            // with upwards (0, 1, 0) gives the identity axes.
            Vector3D u = Vector3D.Cross(f, r);
            return FromAxes(r, u, f);
        }

        /// <summary>The rotation whose columns are the given orthonormal axes.</summary>
        static Quaternion FromAxes(Vector3D r, Vector3D u, Vector3D f)
        {
            double m00 = r.x, m01 = u.x, m02 = f.x;
            double m10 = r.y, m11 = u.y, m12 = f.y;
            double m20 = r.z, m21 = u.z, m22 = f.z;
            double trace = m00 + m11 + m22;
            Quaternion q;
            // The branch follows the largest of the trace and the three diagonal entries, so s
            // stays well away from zero. Identity axes give trace 3 and s = 4, hence (0, 0, 0, 1).
            if (trace > 0.0)
            {
                double s = System.Math.Sqrt(trace + 1.0) * 2.0;
                q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25 * s);
            }
            else if (m00 > m11 && m00 > m22)
            {
                double s = System.Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
                q = new Quaternion(0.25 * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            else if (m11 > m22)
            {
                double s = System.Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
                q = new Quaternion((m01 + m10) / s, 0.25 * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            else
            {
                double s = System.Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
                q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25 * s, (m10 - m01) / s);
            }
            return Normalize(q);
        }

        public static double Dot(Quaternion a, Quaternion b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        /// <summary>The angle in degrees between two rotations.</summary>
        public static double Angle(Quaternion a, Quaternion b)
        {
            // The absolute value puts q and -q, which are the same rotation, 0 apart. The dot is
            // the cosine of half the angle, hence the factor 2. Identity against 90 degrees about
            // y gives dot 0.7071, and 45 times 2 = 90.
            double d = System.Math.Min(System.Math.Abs(Dot(Normalize(a), Normalize(b))), 1.0);
            return d > 1.0 - 1e-12 ? 0.0 : System.Math.Acos(d) * 2.0 * Mathex.Rad2Deg;
        }

        public static Quaternion Normalize(Quaternion q)
        {
            double len = System.Math.Sqrt(Dot(q, q));
            // A near-zero quaternion has no direction, so it becomes identity rather than being
            // divided by almost nothing.
            if (len < Vector3D.Epsilon)
            {
                return identity;
            }
            return new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len);
        }

        public static Quaternion Inverse(Quaternion q)
        {
            double n = Dot(q, q);
            if (n < Vector3D.Epsilon)
            {
                return identity;
            }
            // The conjugate over the squared norm; for a unit quaternion this is just the
            // conjugate.
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, double t)
        {
            return LerpUnclamped(a, b, Mathex.Clamp01(t));
        }

        public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, double t)
        {
            // Flipping b into the same hemisphere makes the blend take the shorter way. The
            // componentwise blend is then renormalized.
            if (Dot(a, b) < 0.0)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            }
            return Normalize(new Quaternion(
                a.x + (b.x - a.x) * t,
                a.y + (b.y - a.y) * t,
                a.z + (b.z - a.z) * t,
                a.w + (b.w - a.w) * t));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, double t)
        {
            return SlerpUnclamped(a, b, Mathex.Clamp01(t));
        }

        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, double t)
        {
            a = Normalize(a);
            b = Normalize(b);
            double cos = Dot(a, b);
            if (cos < 0.0)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                cos = -cos;
            }
            // Nearly equal rotations make sin(theta) tiny, so the normalized linear blend is used
            // instead.
            if (cos > 0.9995)
            {
                return LerpUnclamped(a, b, t);
            }
            double theta = System.Math.Acos(cos);
            double sin = System.Math.Sin(theta);
            // Example: t = 0.5 from identity to 90 degrees about y gives cos = 0.7071, theta = 45
            // degrees and wa = wb = 0.5412. The result is (0, 0.3827, 0, 0.9239), which is 45
            // degrees about y.
            double wa = System.Math.Sin((1.0 - t) * theta) / sin;
            double wb = System.Math.Sin(t * theta) / sin;
            return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
        }

        /// <summary>Turns from toward to by at most maxDegreesDelta degrees.</summary>
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, double maxDegreesDelta)
        {
            double angle = Angle(from, to);
            if (angle == 0.0)
            {
                return to;
            }
            // The fraction maxDegreesDelta / angle is capped at 1, so a large step lands exactly
            // on to. A negative step gives a negative t and turns away.
            return SlerpUnclamped(from, to, System.Math.Min(1.0, maxDegreesDelta / angle));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            // Hamilton product: applied to a vector, b acts first, then a.
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3D operator *(Quaternion q, Vector3D v)
        {
            // v' = v + 2w (u x v) + 2 u x (u x v), u the vector part.
            var u = new Vector3D(q.x, q.y, q.z);
            // This formula rotates v correctly when q has unit length.
            Vector3D t = 2.0 * Vector3D.Cross(u, v);
            return v + q.w * t + Vector3D.Cross(u, t);
        }

        public static bool operator ==(Quaternion a, Quaternion b)
        {
            // Only nearly equal unit quaternions pass. q and -q give a dot near -1 and compare
            // unequal.
            return Dot(a, b) > 1.0 - 1e-12;
        }

        public static bool operator !=(Quaternion a, Quaternion b)
        {
            return !(a == b);
        }

        public bool Equals(Quaternion other)
        {
            return x == other.x && y == other.y && z == other.z && w == other.w;
        }

        public override bool Equals(object obj)
        {
            return obj is Quaternion && Equals((Quaternion)obj);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z, w);
        }

        public override string ToString()
        {
            // Each component is printed with three decimals.
            return string.Format("({0}, {1}, {2}, {3})", x.ToString("F3"), y.ToString("F3"), z.ToString("F3"), w.ToString("F3"));
        }
    }
}
