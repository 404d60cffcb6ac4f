/*
 * Adds one hangar detail entry to the client hangar list and returns a bool result.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildFlagShipHangarListDataContainerClient : IGuildFlagShipHangarListDataContainer
    {
        bool AddGuildFlagShipHangarInfo(GuildFlagShipHangarDetailInfo info);
    }
}
