using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProAuctionItemBriefInfo
    {
        [ProtoMember(1)]
        public int AuctionItemId { get; set; }

        [ProtoMember(2)]
        public int LowestPrice { get; set; }

        [ProtoMember(3)]
        public int TotalCount { get; set; }
    }
}
