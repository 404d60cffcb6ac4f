/*
 * Holds order briefs, a Result code and a total item count, laid out tag for tag exactly like
 * AuctionItemInfoAck.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AuctionItemBuyAck
    {
        [ProtoMember(1)]
        public List<ProAuctionOrderBriefInfo> OrderListInfo { get; set; } = new List<ProAuctionOrderBriefInfo>();

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public int TotalItemCount { get; set; }
    }
}
