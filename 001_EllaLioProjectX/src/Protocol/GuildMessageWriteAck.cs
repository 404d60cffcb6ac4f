/*
 * Protobuf-net message whose only field, tag 1, is an int result.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMessageWriteAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
