/*
 * Declares guild solar system queries: occupied systems, buildings per system or by instance id,
 * flourish level, sentry state and building effects. The two Check methods validate protocol
 * requests for deploying or upgrading and for recycling a building. Both return the error code and
 * the matched building through out parameters.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildSolarSystemCtxBase
    {
        List<GuildSolarSystemInfo> GetOccupiedSolarSystemList();
        List<GuildBuildingInfo> GetGuildBuildingInfoList(int solarSystemId);
        GuildSolarSystemInfo GetGuildSolarSystemInfo(int solarSystemId);
        /// <summary>
        /// containsLost controls whether buildings in a lost state can also be returned by this
        /// lookup.
        /// </summary>
        GuildBuildingInfo GetGuildBuildingInfo(ulong instanceId, bool containsLost);
        bool IsSolarSystemOccupied(int solarSystemId);
        int GetFlourishLevel(int solarSystemId);
        bool CheckBuildingSentryWorking(int solarSystemId);
        GuildBuildingSolarSystemEffectInfo GetGuildBuildingSolarSystemEffectInfo(int solarSystemId);

        bool CheckGuildBuildingDeployUpgradeWithoutPermission(GuildBuildingDeployUpgradeReq req, out int errCode,
                                                              out GuildBuildingInfo buildingInfo);

        bool CheckGuildBuildingRecycleWithoutPermission(GuildBuildingRecycleReq req, out int errCode,
                                                        out GuildBuildingInfo buildingInfo);
    }
}
