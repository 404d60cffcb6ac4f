/*
 * Declares lookups over galaxy map data: records for the galaxy, a starfield, a solar system and a
 * space station, the starfield or stargroup owning a solar system, the solar systems linked to
 * one, the stargate or wormhole gate between two systems, and an NPC talker record by NpcDNId.
 */
using EllaLio.ProjectX.Common;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    public interface IGDBDataLoader
    {
        GDBGalaxyInfo GetGDBGalaxyInfo();
        GDBStarfieldsInfo GetGDBStarfieldsInfo(int starFieldId);
        GDBSolarSystemInfo GetGDBSolarSystemInfo(int solarSystemId);
        GDBSolarSystemSimpleInfo GetGDBSolarSystemSimpleInfo(int solarSystemId);
        /// <summary>
        /// Takes a solar system record rather than an id, so callers must first obtain that record,
        /// for example through GetGDBSolarSystemInfo.
        /// </summary>
        GDBSpaceStationInfo GetGDBSpaceStationInfo(GDBSolarSystemInfo solarSystemInfo, int spaceStationId);

        GDBStarfieldsInfo GetOwnerStarfieldBySolarSystemId(int solarSystemId);
        GDBStargroupInfo GetOwnerStargroupBySolarSystemId(int solarSystemId);

        List<int> GetAllLinkedSolarSystemIdListBySolarSystemId(int solarSystemId);

        Dictionary<int, GDBSolarSystemSimpleInfo> GetAllGDBSolarSystemSimpleInfo();

        int GetStargateGDBIdBetweenSolarSystem(int srcSolarsystemId, int destSolarsystemId);

        ConfigDataNpcTalkerInfo GetNpcTalkerInfoWithNpcDNId(NpcDNId npcId);

        /// <summary>
        /// 通过两个星系ID获取虫洞GDBID
        /// </summary>
        GDBWormholeGateInfo GetWormholeGateBetweenSolarSystem(int srcSolarsystemId, int destSolarsystemId);
    }
}
