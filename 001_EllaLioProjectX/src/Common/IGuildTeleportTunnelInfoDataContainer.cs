/*
 * Declares storage for teleport tunnel effects keyed by 64-bit instance id, with add, remove and
 * lookups by id or by destination solar system. Distances are loaded in bulk from a map of
 * instance id to distance. A single distance update returns a bool.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 星际传送门属性操作
    /// </summary>
    public interface IGuildTeleportTunnelInfoDataContainer
    {
        void InitAllTeleportDistanceData(Dictionary<UInt64, Single> teleportDistanceDict);
        List<GuildTeleportTunnelEffectInfo> GetAllGuildTeleportTunnelEffectList();

        List<GuildTeleportTunnelEffectInfo> GetGuildTeleportTunnelEffectBySolarSystemId(Int32 destSolarSystemId);
        GuildTeleportTunnelEffectInfo GetGuildTeleportTunnelEffect(UInt64 instanceId);

        void RemoveGuildTeleportTunnelEffect(UInt64 instanceId);

        void AddGuildTeleportTunnelEffect(GuildTeleportTunnelEffectInfo info);

        bool UpdateGuildTeleportTunnelTeleportDistance(UInt64 instanceId, Single distance);
    }
}
