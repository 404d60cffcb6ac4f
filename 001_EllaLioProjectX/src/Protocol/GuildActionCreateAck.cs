/*
 * Protobuf acknowledgement returning a guild action info under tag 1 and an integer result under
 * tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildActionCreateAck
    {
        [ProtoMember(1)]
        public ProGuildActionInfo GuildAction { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
