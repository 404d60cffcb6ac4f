using System;
using Dest.Math;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    /// <summary>
    /// Circle helpers for the orbiting movement modules, in the plane of the orbit.
    /// </summary>
    public static class Circle
    {
        /// <summary>
        /// The tangent point of the circle seen from point at which a ship flying straight to it
        /// goes on round the circle in the given sense (clockwise with x to the right and y up).
        /// Returns false, with tangentPoint set to point, when point lies on or inside the circle
        /// and no tangent exists.
        /// </summary>
        public static bool FindCircleNearestTangentPoint(Vector2D center, double radius, Vector2D point,
            bool clockwise, out Vector2D tangentPoint)
        {
            var toPoint = point - center;
            var distance = toPoint.magnitude;
            if (distance <= radius || radius <= 0)
            {
                tangentPoint = point;
                return false;
            }

            var baseAngle = Math.Atan2(toPoint.y, toPoint.x);
            var halfAngle = Math.Acos(radius / distance);
            var pointA = center + new Vector2D(Math.Cos(baseAngle + halfAngle), Math.Sin(baseAngle + halfAngle)) * radius;
            var pointB = center + new Vector2D(Math.Cos(baseAngle - halfAngle), Math.Sin(baseAngle - halfAngle)) * radius;

            // The flight toward the tangent point has to run along the orbit's direction there.
            tangentPoint = Vector2D.Dot(pointA - point, OrbitDirection(pointA - center, clockwise)) > 0 ? pointA : pointB;
            return true;
        }

        private static Vector2D OrbitDirection(Vector2D radial, bool clockwise)
        {
            return clockwise ? new Vector2D(radial.y, -radial.x) : new Vector2D(-radial.y, radial.x);
        }
    }
}
