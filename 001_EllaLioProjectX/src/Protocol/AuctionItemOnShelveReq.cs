/*
 * Supplies an instance id, item id, count, 64-bit price and period for a listing; ItemCount, Price
 * and Period share tags 3 to 5 with AuctionItemOnShelveAck.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AuctionItemOnShelveReq
    {
        [ProtoMember(1)]
        public ulong AuctionItemInsId { get; set; }

        [ProtoMember(2)]
        public int AuctionItemId { get; set; }

        [ProtoMember(3)]
        public int ItemCount { get; set; }

        [ProtoMember(4)]
        public long Price { get; set; }

        [ProtoMember(5)]
        public int Period { get; set; }
    }
}
