/*
 * Character space state: ship instance, solar system, in-space and in-duplicate flags, wormhole
 * gate system, space station, and pose as Vector3D location and rotation.
 */
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    public interface ICharacterSpaceDataContainer
    {
        ulong GetShipInstanceId();
        void UpdateShipInstanceId(ulong instanceId);

        int GetSolarSystemId();
        void UpdateSolarSystemId(int solarSystemId);

        bool GetIsInSpace();
        void UpdateIsInSpace(bool inSpace);

        bool GetIsInDuplicate();
        void UpdateIsInDuplicate(bool inDuplicate);

        int GetWormholeGateSolarsystemId();
        void UpdateWormholeGateSolarsystemId(int solarSystemId);

        int GetSpaceStationId();
        void UpdateSpaceStationId(int spaceStationId);

        Vector3D GetLocation();
        Vector3D GetRotation();
        /// <summary>
        /// Location and rotation are read separately but written together in one call.
        /// </summary>
        void UpdatePose(Vector3D location, Vector3D roation);
    }
}
