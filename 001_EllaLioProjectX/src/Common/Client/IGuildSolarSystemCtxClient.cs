/*
 * Client solar system context that takes protocol acks for occupied solar systems, building deploy
 * or upgrade, and building recycle, along with the info for one solar system.
 */
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildSolarSystemCtxClient : IGuildSolarSystemCtxBase
    {
        void OnGuildOccupiedSolarSystemInfoAck(GuildOccupiedSolarSystemInfoAck ack);

        void OnGuildBuildingDeployUpgradeAck(GuildBuildingDeployUpgradeAck ack);

        void OnGuildBuildingRecycleAck(GuildBuildingRecycleAck ack);

        void OnGuildSolarSystemInfoAck(GuildSolarSystemInfo info);
    }
}
