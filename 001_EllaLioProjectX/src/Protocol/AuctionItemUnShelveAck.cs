/*
 * Pairs a Result code with an unsigned 64-bit auction item instance id at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AuctionItemUnShelveAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong AuctionItemInsId { get; set; }
    }
}
