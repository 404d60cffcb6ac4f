/*
 * Protobuf-net message with an int result at tag 1 and a ulong line id at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildProductionLineCompleteConfirmAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong LineId { get; set; }
    }
}
