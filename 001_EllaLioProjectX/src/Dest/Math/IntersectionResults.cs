/*
 * Result records for intersection queries between pairs of 2D and 3D shapes, with one struct for
 * each pair named in the type. Each is a plain mutable value type. Its first field is an
 * IntersectionTypes tag, followed by the points, counts and doubles that a query writes. The
 * structs hold no logic and check nothing. A result that nothing has written to has
 * IntersectionType equal to Empty, the enum's zero member, with Quantity and every double at 0.
 * Because they are structs, assigning one to another variable copies every field, so changing the
 * copy leaves the original result as it was.
 */
namespace Dest.Math
{
    /// <summary>
    /// Two point slots and a separate count. Nothing in the struct keeps Quantity in step with
    /// Point0 and Point1, so the code that fills it is the only place that ties them together. The
    /// AAB, Box and Triangle results for lines, rays and segments share this same four-field shape.
    /// </summary>
    public struct Circle2Circle2Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector2D Point0;
        public Vector2D Point1;
    }

    public struct Line2AAB2Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector2D Point0;
        public Vector2D Point1;
    }

    public struct Line2Box2Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector2D Point0;
        public Vector2D Point1;
    }

    /// <summary>
    /// The same two point slots but no Quantity, so IntersectionType is the only field left to tell
    /// a reader how many of the slots hold a result. The Ray and Segment circle results in 2D have
    /// this shape too.
    /// </summary>
    public struct Line2Circle2Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector2D Point0;
        public Vector2D Point1;
    }

    /// <summary>
    /// Adds two doubles to the two-point shape. The struct keeps no link between Parameter0,
    /// Parameter1 and the points, so whatever fills it must set them together. The Ray and Segment
    /// convex polygon results repeat these six fields.
    /// </summary>
    public struct Line2ConvexPolygon2Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector2D Point0;
        public Vector2D Point1;
        public double Parameter0;
        public double Parameter1;
    }

    /// <summary>
    /// A single Point and a single Parameter. A tag such as Line or Segment describes more than one
    /// point, which this one slot cannot hold, so readers check the tag before using Point.
    /// Line2Ray2Intr, Line2Segment2Intr and Ray2Ray2Intr share this shape.
    /// </summary>
    public struct Line2Line2Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector2D Point;
        public double Parameter;
    }

    public struct Line2Ray2Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector2D Point;
        public double Parameter;
    }

    public struct Line2Segment2Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector2D Point;
        public double Parameter;
    }

    public struct Line2Triangle2Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector2D Point0;
        public Vector2D Point1;
    }

    public struct Line3AAB3Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector3D Point0;
        public Vector3D Point1;
    }

    public struct Line3Box3Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector3D Point0;
        public Vector3D Point1;
    }

    /// <summary>
    /// Only a tag and one point, with no parameter or count. Every 3D circle, polygon and rectangle
    /// result here, for lines, rays and segments alike, has the same two fields.
    /// </summary>
    public struct Line3Circle3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3D Point;
    }

    /// <summary>
    /// One point and one double. Ray3Plane3Intr and Segment3Plane3Intr have the same layout and
    /// differ only in the name of the double.
    /// </summary>
    public struct Line3Plane3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3D Point;
        public double LineParameter;
    }

    public struct Line3Polygon3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3D Point;
    }

    public struct Line3Rectangle3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3D Point;
    }

    /// <summary>
    /// Carries a Quantity and two doubles beside the two points, six fields in all, a layout
    /// Ray3Sphere3Intr repeats. Nothing here relates the doubles to the points or bounds the count.
    /// </summary>
    public struct Line3Sphere3Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector3D Point0;
        public Vector3D Point1;
        public double LineParameter0;
        public double LineParameter1;
    }

    /// <summary>
    /// The three TriBary doubles are stored next to Point and LineParameter but are not derived
    /// from them here. Ray3Triangle3Intr has the same six-field layout.
    /// </summary>
    public struct Line3Triangle3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3D Point;
        public double LineParameter;
        public double TriBary0;
        public double TriBary1;
        public double TriBary2;
    }

    /// <summary>
    /// Stores the result as a Line3 value rather than as points; Plane3Sphere3Intr below likewise
    /// stores a Circle3.
    /// </summary>
    public struct Plane3Plane3Intr
    {
        public IntersectionTypes IntersectionType;
        public Line3 Line;
    }

    public struct Plane3Sphere3Intr
    {
        public IntersectionTypes IntersectionType;
        public Circle3 Circle;
    }

    /// <summary>
    /// The only result in the file with three point slots, Point0 to Point2, together with a
    /// Quantity.
    /// </summary>
    public struct Plane3Triangle3Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector3D Point0;
        public Vector3D Point1;
        public Vector3D Point2;
    }

    public struct Ray2AAB2Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector2D Point0;
        public Vector2D Point1;
    }

    public struct Ray2Box2Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector2D Point0;
        public Vector2D Point1;
    }

    public struct Ray2Circle2Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector2D Point0;
        public Vector2D Point1;
    }

    public struct Ray2ConvexPolygon2Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector2D Point0;
        public Vector2D Point1;
        public double Parameter0;
        public double Parameter1;
    }

    /// <summary>
    /// Keeps the same two points and two doubles as Ray2ConvexPolygon2Intr but has no Quantity.
    /// Ray2Segment2Intr and Segment2Segment2Intr share this five-field layout.
    /// </summary>
    public struct Ray2Polygon2Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector2D Point0;
        public Vector2D Point1;
        public double Parameter0;
        public double Parameter1;
    }

    public struct Ray2Ray2Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector2D Point;
        public double Parameter;
    }

    public struct Ray2Segment2Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector2D Point0;
        public Vector2D Point1;
        public double Parameter0;
        public double Parameter1;
    }

    public struct Ray2Triangle2Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector2D Point0;
        public Vector2D Point1;
    }

    public struct Ray3AAB3Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector3D Point0;
        public Vector3D Point1;
    }

    public struct Ray3Box3Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector3D Point0;
        public Vector3D Point1;
    }

    public struct Ray3Circle3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3D Point;
    }

    public struct Ray3Plane3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3D Point;
        public double RayParameter;
    }

    public struct Ray3Polygon3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3D Point;
    }

    public struct Ray3Rectangle3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3D Point;
    }

    public struct Ray3Sphere3Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector3D Point0;
        public Vector3D Point1;
        public double RayParameter0;
        public double RayParameter1;
    }

    public struct Ray3Triangle3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3D Point;
        public double RayParameter;
        public double TriBary0;
        public double TriBary1;
        public double TriBary2;
    }

    public struct Segment2AAB2Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector2D Point0;
        public Vector2D Point1;
    }

    public struct Segment2Box2Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector2D Point0;
        public Vector2D Point1;
    }

    public struct Segment2Circle2Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector2D Point0;
        public Vector2D Point1;
    }

    public struct Segment2ConvexPolygon2Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector2D Point0;
        public Vector2D Point1;
        public double Parameter0;
        public double Parameter1;
    }

    public struct Segment2Segment2Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector2D Point0;
        public Vector2D Point1;
        public double Parameter0;
        public double Parameter1;
    }

    public struct Segment2Triangle2Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector2D Point0;
        public Vector2D Point1;
    }

    public struct Segment3AAB3Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector3D Point0;
        public Vector3D Point1;
    }

    public struct Segment3Box3Intr
    {
        public IntersectionTypes IntersectionType;
        public int Quantity;
        public Vector3D Point0;
        public Vector3D Point1;
    }

    public struct Segment3Circle3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3D Point;
    }

    public struct Segment3Plane3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3D Point;
        public double SegmentParameter;
    }

    public struct Segment3Polygon3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3D Point;
    }

    public struct Segment3Rectangle3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3D Point;
    }
}
