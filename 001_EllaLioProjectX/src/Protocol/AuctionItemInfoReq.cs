/*
 * Carries a single auction item id as a signed int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AuctionItemInfoReq
    {
        [ProtoMember(1)]
        public int AuctionItemId { get; set; }
    }
}
