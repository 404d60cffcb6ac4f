/*
 * Declares get and update pairs for a mother ship's solar system id, space station id and redeploy
 * info.
 */
namespace EllaLio.ProjectX.Common
{
    public interface IMotherShipBasicDataContainer
    {
        int GetSolarSystemId();
        void UpdateSolarSystemId(int solarSystemId);
        int GetSpaceStationId();
        void UpdateSpaceStationId(int spaceStationId);

        MSRedeployInfo GetRedeployInfo();
        void UpdateRedeployInfo(MSRedeployInfo info);
    }
}
