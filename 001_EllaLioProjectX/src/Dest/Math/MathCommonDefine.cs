/*
 * Small shared types for the Dest.Math code: records for a root result, 2D and 3D edges and a
 * line-box distance, a delegate shape, and enums for intersection kinds, orientation, projection
 * plane and an internal query mode.
 */
namespace Dest.Math
{
    public struct BrentsRoot
    {
        public double X;
        public int Iterations;
        public bool ExceededMaxIterations;
    }

    public struct Edge2
    {
        public Vector2D Point0;
        public Vector2D Point1;
        public Vector2D Direction;
        public Vector2D Normal;
        public double Length;
    }

    public struct Edge3
    {
        public Vector3D Point0;
        public Vector3D Point1;
        public Vector3D Direction;
        public Vector3D Normal;
        public double Length;
    }

    /// <summary>
    /// Empty is the zero member, so any IntersectionType field left at its default reads as Empty.
    /// </summary>
    public enum IntersectionTypes
    {
        Empty,
        Point,
        Segment,
        Ray,
        Line,
        Polygon,
        Plane,
        Polyhedron,
        Other,
    }

    /// <summary>
    /// The delegate returns void, so a target writes its output into the F array the caller passes,
    /// which must already be allocated.
    /// </summary>
    public delegate void OdeFunction(double t, double[] y, double[] F);

    public enum Orientations
    {
        CW,
        CCW,
        None,
    }

    public enum ProjectionPlanes
    {
        XY,
        XZ,
        YZ,
    }

    internal enum QueryTypes
    {
        Int64,
        Integer,
        Rational,
        Real,
        Filtered,
    }

    public struct Line3Box3Dist
    {
        public Vector3D ClosestPoint0;
        public Vector3D ClosestPoint1;
        public double LineParameter;
    }
}
