/*
 * Declares read access to guild teleport tunnel effects, as a list per destination solar system,
 * as the full list, or one effect by building instance id.
 */
using System;
using EllaLio.ConfigData;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 星际传送门属性
    /// </summary>
    public interface IGuildTeleportTunnelBase
    {
        List<GuildTeleportTunnelEffectInfo> GetGuildTeleportTunnelEffectBySolarSystemId(Int32 destSolarSystemId);
        List<GuildTeleportTunnelEffectInfo> GetAllGuildTeleportTunnelEffectList();
        GuildTeleportTunnelEffectInfo GetGuildTeleportTunnelBuildingEffectInfo(UInt64 buildingInsId);
    }
}
