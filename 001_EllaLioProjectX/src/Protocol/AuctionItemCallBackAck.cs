/*
 * Pairs a Result code with an unsigned 64-bit auction item instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AuctionItemCallBackAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong AuctionItemInsId { get; set; }
    }
}
