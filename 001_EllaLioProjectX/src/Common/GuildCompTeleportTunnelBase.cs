/*
 * Guild component whose three teleport tunnel lookups each pass their argument straight to DC and
 * return its result unchanged. It keeps no state of its own and adds no checks, so any empty list
 * or null comes from DC.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's teleport tunnels: effects of guild buildings that let members teleport to a
    /// solar system.
    /// </summary>
    [Serializable]
    public class GuildCompTeleportTunnelBase : GuildCompBase, IGuildCompTeleportTunnelBase
    {
        public GuildCompTeleportTunnelBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
        }

        public List<GuildTeleportTunnelEffectInfo> GetGuildTeleportTunnelEffectBySolarSystemId(int destSolarSystemId)
        {
            return DC.GetGuildTeleportTunnelEffectBySolarSystemId(destSolarSystemId);
        }

        public List<GuildTeleportTunnelEffectInfo> GetAllGuildTeleportTunnelEffectList()
        {
            return DC.GetAllGuildTeleportTunnelEffectList();
        }

        /// <summary>
        /// Looks up by a building's instance id rather than by destination solar system, so it
        /// yields one effect info instead of a list.
        /// </summary>
        public GuildTeleportTunnelEffectInfo GetGuildTeleportTunnelBuildingEffectInfo(ulong buildingInsId)
        {
            return DC.GetGuildTeleportTunnelEffect(buildingInsId);
        }
    }
}
