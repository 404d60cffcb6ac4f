using EllaLio.ProjectX.Common;
using Dest.Math;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    /// <summary>
    /// Where a ship enters the solar system: its location, its rotation as Euler angles, and the
    /// pose it asks for (leaving a star gate or a station), which overrides the two when set.
    /// </summary>
    public class SpaceShipPositionInfo
    {
        public Vector3D m_location;
        public Vector3D m_rotation;
        public ShipPoseRequest m_poseReq;

        public static SpaceShipPositionInfo Create(Vector3D location, Vector3D rotation)
        {
            return new SpaceShipPositionInfo()
            {
                m_location = location,
                m_rotation = rotation
            };
        }
    }
}
