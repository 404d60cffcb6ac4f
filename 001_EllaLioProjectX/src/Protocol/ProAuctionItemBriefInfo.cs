/*
 * Protobuf-net message with an int AuctionItemId and two longs, LowestPrice and TotalCount, at
 * tags 1 to 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProAuctionItemBriefInfo
    {
        [ProtoMember(1)]
        public int AuctionItemId { get; set; }

        [ProtoMember(2)]
        public long LowestPrice { get; set; }

        [ProtoMember(3)]
        public long TotalCount { get; set; }
    }
}
