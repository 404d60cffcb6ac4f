/*
 * Declares storage for the guild's solar systems: the info list, flourish value updates, building
 * update and removal within a system, and adding or removing an occupied system.
 */
using System.Collections.Generic;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildSolarSystemCtxDataContainer
    {
        List<GuildSolarSystemInfo> GetGuildSolarSystemInfoList();
        void UpdateSolarSystemFlourishValue(int solarSystemId, int value);
        void UpdateSolarSystemBuilding(GuildBuildingInfo info);
        void RemoveSolarSystemBuilding(int solarSystemId, ulong instanceId);
        void AddOccupiedSolarSystem(GuildSolarSystemInfo info);
        void RemoveOccupiedSolarSystem(int solarSystemId);
    }
}
