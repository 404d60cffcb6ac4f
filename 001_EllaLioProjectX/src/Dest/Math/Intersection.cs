// Stand-in for Dest.Math (double-precision geometry): the intersection tests the game calls; each
// fills its result (IntersectionResults.cs) and returns whether the shapes meet.
namespace Dest.Math
{
    public static class Intersection
    {
        /// <summary>
        /// Squared direction lengths, discriminants, divisors and parameter gaps below this count
        /// as zero; all the tests here share it.
        /// </summary>
        const double ZeroTolerance = 1e-10;

        /// <summary>Point0 is the nearer crossing along the ray, Point1 the farther (or the same).</summary>
        public static bool FindRay2Circle2(ref Ray2 ray, ref Circle2 circle, out Ray2Circle2Intr info)
        {
            info = new Ray2Circle2Intr();
            Vector2D d = ray.Direction;
            // The code solves |m + t d|^2 = r^2 for t, which is a t^2 + 2 b t + c = 0, using the
            // half-b form so that disc = b^2 - a c.
            Vector2D m = ray.Origin - circle.Center;
            double a = Vector2D.Dot(d, d);
            if (a < ZeroTolerance)
            {
                // A zero-length direction marks no point, so info keeps its defaults.
                return false;
            }
            double b = Vector2D.Dot(m, d);
            double c = Vector2D.Dot(m, m) - circle.Radius * circle.Radius;
            double disc = b * b - a * c;
            if (disc < 0.0)
            {
                return false;
            }
            double root = System.Math.Sqrt(disc);
            // Example: origin (-2, 0), direction (1, 0) and a unit circle at (0, 0) give a = 1, b
            // = -2, c = 3 and disc = 1, so t0 = 1 and t1 = 3.
            double t0 = (-b - root) / a;
            double t1 = (-b + root) / a;
            // Both crossings lie behind the origin.
            if (t1 < 0.0)
            {
                return false;
            }
            if (t0 < 0.0)
            {
                // The ray starts inside the circle and leaves it once.
                info.IntersectionType = IntersectionTypes.Point;
                info.Point0 = ray.Eval(t1);
                info.Point1 = info.Point0;
                return true;
            }
            // A tangent ray has disc near zero and is reported as Point, with both points nearly
            // equal.
            info.IntersectionType = disc > ZeroTolerance ? IntersectionTypes.Segment : IntersectionTypes.Point;
            info.Point0 = ray.Eval(t0);
            info.Point1 = ray.Eval(t1);
            return true;
        }

        /// <summary>
        /// Clips the segment to the box. With two points, an end of the segment that lies in the
        /// box is Point0 (P0 first), the other point is where the segment leaves the box.
        /// </summary>
        public static bool FindSegment2AAB2(ref Segment2 segment, ref AAB2 box, out Segment2AAB2Intr info)
        {
            info = new Segment2AAB2Intr();
            Vector2D p0 = segment.P0;
            // Segment points are p0 + t * d for t in [0, 1]. The four Clip calls narrow that
            // range, one box side each, in the Liang-Barsky form p * t <= q.
            Vector2D d = segment.P1 - p0;
            double tEnter = 0.0;
            double tLeave = 1.0;
            if (!Clip(-d.x, p0.x - box.Min.x, ref tEnter, ref tLeave)
                || !Clip(d.x, box.Max.x - p0.x, ref tEnter, ref tLeave)
                || !Clip(-d.y, p0.y - box.Min.y, ref tEnter, ref tLeave)
                || !Clip(d.y, box.Max.y - p0.y, ref tEnter, ref tLeave))
            {
                info.IntersectionType = IntersectionTypes.Empty;
                return false;
            }
            // Unclipped ends are taken from the segment itself, so an end inside the box comes
            // back exactly rather than recomputed.
            Vector2D enter = tEnter == 0.0 ? segment.P0 : p0 + d * tEnter;
            Vector2D leave = tLeave == 1.0 ? segment.P1 : p0 + d * tLeave;
            if (tLeave - tEnter < ZeroTolerance)
            {
                info.IntersectionType = IntersectionTypes.Point;
                info.Quantity = 1;
                info.Point0 = enter;
                info.Point1 = enter;
                return true;
            }
            info.IntersectionType = IntersectionTypes.Segment;
            info.Quantity = 2;
            // Only P1 is inside, so it moves to Point0. Example: box [0, 1] x [0, 1] and segment
            // (-1, 0.5) to (0.5, 0.5) give tEnter = 2/3 and tLeave = 1, so Point0 = (0.5, 0.5) and
            // Point1 = (0, 0.5).
            if (tEnter > 0.0 && tLeave == 1.0)
            {
                info.Point0 = leave;
                info.Point1 = enter;
            }
            else
            {
                info.Point0 = enter;
                info.Point1 = leave;
            }
            return true;
        }

        /// <summary>One Liang-Barsky step: the part of [tEnter, tLeave] where p * t <= q.</summary>
        static bool Clip(double p, double q, ref double tEnter, ref double tLeave)
        {
            // The segment runs parallel to this side, so it is wholly inside it when q >= 0 and
            // wholly outside otherwise.
            if (System.Math.Abs(p) < ZeroTolerance)
            {
                return q >= 0.0;
            }
            double t = q / p;
            // When p < 0, t is where the segment enters this side's half-plane and can only raise
            // tEnter. When p > 0 it leaves there and can only lower tLeave. A crossed range means
            // no overlap.
            if (p < 0.0)
            {
                if (t > tLeave)
                {
                    return false;
                }
                if (t > tEnter)
                {
                    tEnter = t;
                }
            }
            else
            {
                if (t < tEnter)
                {
                    return false;
                }
                if (t < tLeave)
                {
                    tLeave = t;
                }
            }
            return true;
        }

        /// <summary>The circle where the plane cuts the sphere (radius 0 where it only touches).</summary>
        public static bool FindPlane3Sphere3(ref Plane3 plane, ref Sphere3 sphere, out Plane3Sphere3Intr info)
        {
            info = new Plane3Sphere3Intr();
            double distance = plane.SignedDistanceTo(sphere.Center);
            // By Pythagoras, the cut circle's squared radius is the sphere's minus the center's
            // squared distance to the plane. Radius 5 at distance 3 gives 16, so the circle has
            // radius 4.
            double r2 = sphere.Radius * sphere.Radius - distance * distance;
            if (r2 < -ZeroTolerance || sphere.Radius <= 0.0)
            {
                info.IntersectionType = IntersectionTypes.Empty;
                return false;
            }
            // A small negative r2 within tolerance is a touching plane; it is clamped to radius 0
            // and reported as Point.
            double radius = r2 > 0.0 ? System.Math.Sqrt(r2) : 0.0;
            info.IntersectionType = radius > 0.0 ? IntersectionTypes.Other : IntersectionTypes.Point;
            // The circle's center is the sphere center moved along the normal onto the plane.
            info.Circle = new Circle3(sphere.Center - plane.Normal * distance, plane.Normal, radius);
            return true;
        }

        public static bool FindLine3Plane3(ref Line3 line, ref Plane3 plane, out Line3Plane3Intr info)
        {
            info = new Line3Plane3Intr();
            double along = Vector3D.Dot(plane.Normal, line.Direction);
            double distance = plane.SignedDistanceTo(line.Center);
            if (System.Math.Abs(along) > ZeroTolerance)
            {
                // Example: plane z = 2 (normal (0, 0, 1), Constant 2) and the line through the
                // origin with direction (0, 0, 2) give along = 2, distance = -2, t = 1 and Point =
                // (0, 0, 2).
                double t = -distance / along;
                info.IntersectionType = IntersectionTypes.Point;
                info.LineParameter = t;
                info.Point = line.Eval(t);
                return true;
            }
            // The line is parallel to the plane. It meets the plane only if it lies in it; then
            // LineParameter stays 0 and Point is Center.
            if (System.Math.Abs(distance) <= ZeroTolerance)
            {
                // The line lies in the plane.
                info.IntersectionType = IntersectionTypes.Line;
                info.Point = line.Center;
                return true;
            }
            info.IntersectionType = IntersectionTypes.Empty;
            return false;
        }
    }
}
