/*
 * Protobuf reply with an unsigned guild id and a result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildJoinAck
    {
        [ProtoMember(1)]
        public uint GuildId { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
