/*
 * Declares access to trade port extra info by solar system or as a list, the ship config tied to a
 * trade port's solar system, and a UInt16 data version.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildTradeBase
    {
        GuildTradePortExtraInfo GetGuildTradePortExtraInfoBySolarSystemId(Int32 solarSystemId);

        List<GuildTradePortExtraInfo> GetGuildTradePortExtraInfoList();

        ConfigDataSpaceShipInfo GetSpaceShipConfigInfoByTradePortSolarSystemId(Int32 solarSystemId);

        UInt16 GetGuildTradePortDataVersion();
    }
}
