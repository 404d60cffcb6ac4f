using System;
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Where a ship is placed when it is created in space: its location and rotation, and the
    /// pose request that may place it by a star gate or station instead.
    /// </summary>
    [Serializable]
    public class SpaceShipPositionInfo
    {
        public Vector3D m_location;
        public Vector3D m_rotation;
        public ShipPoseRequest m_poseReq;

        /// <summary>
        /// A position with no pose request (its type is None), so the ship starts at the given
        /// location and rotation.
        /// </summary>
        public static SpaceShipPositionInfo Create(Vector3D location, Vector3D rotation)
        {
            return new SpaceShipPositionInfo()
            {
                m_location = location,
                m_rotation = rotation,
                m_poseReq = new ShipPoseRequest()
            };
        }
    }
}
