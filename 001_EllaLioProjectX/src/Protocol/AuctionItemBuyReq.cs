/*
 * Names an auction item id and an item count, with the cost held as a 64-bit long.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AuctionItemBuyReq
    {
        [ProtoMember(1)]
        public int AuctionItemId { get; set; }

        [ProtoMember(2)]
        public int ItemCount { get; set; }

        [ProtoMember(3)]
        public long Cost { get; set; }
    }
}
