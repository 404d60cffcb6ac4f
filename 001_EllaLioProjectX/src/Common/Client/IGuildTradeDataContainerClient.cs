/*
 * Extends the trade container with client updates of port extra info, either one entry at a time
 * or as a versioned list.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildTradeDataContainerClient : IGuildTradeDataContainerBase
    {
        void GuildTradePortExtraInfoUpdate(GuildTradePortExtraInfo guildTradePortExtraInfo);

        void GuildTradePortExtraInfoListUpdate(List<GuildTradePortExtraInfo> guildTradePortExtraInfoList,
            ushort dataVersion);
    }
}
