/*
 * Protobuf message with DataVersion, NextRefreshTime, Result and a list of
 * ProTradeNpcShopItemInfo. The list starts empty, so readers need no null check.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TradeNpcShopInfoAck
    {
        [ProtoMember(1)]
        public uint DataVersion { get; set; }

        [ProtoMember(2)]
        public long NextRefreshTime { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }

        [ProtoMember(4)]
        public List<ProTradeNpcShopItemInfo> TradeNpcShopItemInfos { get; set; } = new List<ProTradeNpcShopItemInfo>();
    }
}
