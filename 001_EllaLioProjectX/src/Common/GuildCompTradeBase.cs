using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's trade ports: the extra info of each port the guild holds, and the ship that
    /// carries a port's transports.
    /// </summary>
    [Serializable]
    public class GuildCompTradeBase : GuildCompBase, IGuildCompTradeBase
    {
        public GuildCompTradeBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
        }

        public GuildTradePortExtraInfo GetGuildTradePortExtraInfoBySolarSystemId(int solarSystemId)
        {
            return kfl.GetGuildDataContainer().GetGuildTradePortExtraInfoBySolarSystemId(solarSystemId);
        }

        public List<GuildTradePortExtraInfo> GetGuildTradePortExtraInfoList()
        {
            return kfl.GetGuildDataContainer().GetGuildTradePortExtraInfoList();
        }

        public ushort GetGuildTradePortDataVersion()
        {
            return kfl.GetGuildDataContainer().GetGuildTradePortDataVersion();
        }

        /// <summary>
        /// The ship that carries the port's transports: the transport ship level the guild's
        /// buildings give in that solar system (a guild property). No table ties levels to ships,
        /// so the level is read as the ship's config id, as GuildClient reads it; null when the
        /// buildings there give none.
        /// </summary>
        public ConfigDataSpaceShipInfo GetSpaceShipConfigInfoByTradePortSolarSystemId(int solarSystemId)
        {
            int shipConfId = (int)kfl.GetCompPropertiesCalculater().CalcGuildPropertiesById(solarSystemId, GuildPropertiesId.GuildPropertiesId_SolarSystemTradeTransportShipLevel);
            if (shipConfId <= 0)
            {
                return null;
            }
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipConfId);
        }
    }
}
