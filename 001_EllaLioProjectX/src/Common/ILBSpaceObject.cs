/*
 * Describes the geometry of any space object: its maximum radius, location and rotation. It also
 * gives double distances to another object or to a point, with an optional flag to account for
 * colliders.
 */
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    public interface ILBSpaceObject
    {
        float GetSpaceObjectRadiusMax();
        double CalcDistanceToTarget(ILBSpaceObject target, bool considerSpaceObjectCollider = false);
        double CalcDistanceToLocation(Vector3D location, bool considerSpaceObjectCollider = false);
        Vector3D GetLocation();

        Vector3D GetRotation();
    }
}
