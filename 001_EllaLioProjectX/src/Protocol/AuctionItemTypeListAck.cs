/*
 * Returns a Result code and a list of auction item briefs that starts empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AuctionItemTypeListAck
    {
        [ProtoMember(1)]
        public List<ProAuctionItemBriefInfo> ItemList { get; set; } = new List<ProAuctionItemBriefInfo>();

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
