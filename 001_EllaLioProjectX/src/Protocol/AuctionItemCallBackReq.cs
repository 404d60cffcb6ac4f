/*
 * Carries a single unsigned 64-bit auction item instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AuctionItemCallBackReq
    {
        [ProtoMember(1)]
        public ulong AuctionItemInsId { get; set; }
    }
}
