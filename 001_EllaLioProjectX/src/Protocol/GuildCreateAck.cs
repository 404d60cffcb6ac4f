/*
 * Protobuf acknowledgement returning a guild info object under tag 1 and an integer result.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCreateAck
    {
        [ProtoMember(1)]
        public ProGuildInfo GuildInfo { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
