/*
 * Client trade interface that is notified, by solar system id and instance id, when purchase
 * orders are created or removed and when transport plans are created or completed. Port extra info
 * is updated either one entry at a time or as a list.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildTradeClient : IGuildTradeBase
    {
        void OnGuildTradePurchaseOrderCreate(int solarSystemId, ulong purchaseInstanceId);

        void OnGuildTradePurchaseOrderRemove(int solarSystemId, ulong purchaseInstanceId);

        void OnGuildTradeTransportPlanCreate(int solarSystemId, ulong transportInstanceId);

        void OnGuildTradeTransportPlanComplete(int solarSystemId, ulong transportInstanceId);
        
        void GuildTradePortExtraInfoUpdate(GuildTradePortExtraInfo guildTradePortExtraInfo);

        /// <summary>
        /// Has the same signature as the trade container's list update, including the ushort data
        /// version.
        /// </summary>
        void GuildTradePortExtraInfoListUpdate(List<GuildTradePortExtraInfo> guildTradePortExtraInfoList,
            ushort dataVersion);
    }
}
