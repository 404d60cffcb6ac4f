using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's trade ports: for each solar system, the purchase orders and transport plans
    /// it runs, kept in a GuildTradePortExtraInfo per port. The add and remove calls return
    /// false when the port or the entry is not there.
    /// </summary>
    public interface IGuildTradeDataContainerBase
    {
        bool GuildTradePurchaseOrderAdd(int solarSystemId, ulong purchaseInstanceId);
        bool GuildTradePurchaseOrderRemove(int solarSystemId, ulong purchaseInstanceId);
        bool GuildTradeTransportPlanAdd(int solarSystemId, ulong transportInstanceId);
        bool GuildTradeTransportPlanRemove(int solarSystemId, ulong transportInstanceId);
        GuildTradePortExtraInfo GetGuildTradePortExtraInfoBySolarSystemId(int solarSystemId);
        List<GuildTradePortExtraInfo> GetGuildTradePortExtraInfoList();

        /// <summary>
        /// The version of the trade ports' extra info as last received.
        /// </summary>
        ushort GetGuildTradePortDataVersion();
    }
}
