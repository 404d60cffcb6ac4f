/*
 * Protobuf-net message of seven fields: a ulong AuctionItemInsId, int AuctionItemId,
 * AuctionItemState and AuctionItemCurrCount, and long Price, MarketPrice and ExpireTime.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProAuctionItemDetailInfo
    {
        [ProtoMember(1)]
        public ulong AuctionItemInsId { get; set; }

        [ProtoMember(2)]
        public int AuctionItemId { get; set; }

        /// <summary>
        /// PlayerAuctionItemUpdateNtf carries an int State and an int CurrCount of these same
        /// types, keyed by one AuctionItemInsId.
        /// </summary>
        [ProtoMember(3)]
        public int AuctionItemState { get; set; }

        [ProtoMember(4)]
        public int AuctionItemCurrCount { get; set; }

        [ProtoMember(5)]
        public long Price { get; set; }

        [ProtoMember(6)]
        public long MarketPrice { get; set; }

        [ProtoMember(7)]
        public long ExpireTime { get; set; }
    }
}
