/*
 * Protobuf-net message with a ulong AuctionItemInsId, an int State and an int CurrCount at tags 1
 * to 3. These match the types of ProAuctionItemDetailInfo's id, state and count fields.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerAuctionItemUpdateNtf
    {
        [ProtoMember(1)]
        public ulong AuctionItemInsId { get; set; }

        [ProtoMember(2)]
        public int State { get; set; }

        [ProtoMember(3)]
        public int CurrCount { get; set; }
    }
}
