/*
 * Protobuf reply with a result code and the guild logo info record.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildLogoSetAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProGuildLogoInfo Logo { get; set; }
    }
}
