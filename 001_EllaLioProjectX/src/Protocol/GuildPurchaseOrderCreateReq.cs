/*
 * Protobuf-net message sending an int auction item id and an int item count.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildPurchaseOrderCreateReq
    {
        [ProtoMember(1)]
        public int AuctionItemId { get; set; }

        [ProtoMember(2)]
        public int ItemCount { get; set; }
    }
}
