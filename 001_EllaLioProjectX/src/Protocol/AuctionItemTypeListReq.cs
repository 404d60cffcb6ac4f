/*
 * Carries a single item type as a signed int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AuctionItemTypeListReq
    {
        [ProtoMember(1)]
        public int ItemType { get; set; }
    }
}
