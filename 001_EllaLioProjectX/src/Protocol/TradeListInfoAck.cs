/*
 * Protobuf message with TradeItemId, IsLegal, DataVersion, NextRefreshTime, Result and a list of
 * ProTradeListItemInfo. The list starts empty, so readers need no null check when no entries were
 * sent.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TradeListInfoAck
    {
        [ProtoMember(1)]
        public uint DataVersion { get; set; }

        [ProtoMember(2)]
        public bool IsLegal { get; set; }

        [ProtoMember(3)]
        public long NextRefreshTime { get; set; }

        [ProtoMember(4)]
        public int Result { get; set; }

        [ProtoMember(5)]
        public int TradeItemId { get; set; }

        [ProtoMember(6)]
        public List<ProTradeListItemInfo> TradeListItemInfos { get; set; } = new List<ProTradeListItemInfo>();
    }
}
