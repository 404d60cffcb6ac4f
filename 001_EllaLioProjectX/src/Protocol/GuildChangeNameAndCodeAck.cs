/*
 * Protobuf acknowledgement carrying the new guild code and name under the same tags as the
 * request, then an integer result.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildChangeNameAndCodeAck
    {
        [ProtoMember(1)]
        public string NewGuildCode { get; set; }

        [ProtoMember(2)]
        public string NewGuildName { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}
