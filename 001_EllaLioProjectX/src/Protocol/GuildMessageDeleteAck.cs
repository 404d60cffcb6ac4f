/*
 * Protobuf-net message carrying a ulong instance id alongside an int result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMessageDeleteAck
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
