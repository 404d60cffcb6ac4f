/*
 * Protobuf-net message sending an int auction item id, an int item count and a ulong order
 * instance id at tags 1 to 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildPurchaseOrderCommitForSaleReq
    {
        [ProtoMember(1)]
        public int AuctionItemId { get; set; }

        [ProtoMember(2)]
        public int ItemCount { get; set; }

        [ProtoMember(3)]
        public ulong OrderInstanceId { get; set; }
    }
}
