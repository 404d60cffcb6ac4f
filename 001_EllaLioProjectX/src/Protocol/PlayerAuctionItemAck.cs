/*
 * Protobuf-net message pairing an int Result at tag 1 with a list of ProAuctionItemDetailInfo at
 * tag 2 that is empty, not null, by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerAuctionItemAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProAuctionItemDetailInfo> AuctionItemList { get; set; } = new List<ProAuctionItemDetailInfo>();
    }
}
