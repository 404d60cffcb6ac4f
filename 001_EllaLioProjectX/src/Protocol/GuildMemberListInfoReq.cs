/*
 * Protobuf-net message sending three uint versions, basic, dynamic and runtime, named like the
 * fields GuildMemberListInfoAck returns.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMemberListInfoReq
    {
        [ProtoMember(1)]
        public uint BasicVersion { get; set; }

        [ProtoMember(2)]
        public uint DynamicVersion { get; set; }

        [ProtoMember(3)]
        public uint RuntimeVersion { get; set; }
    }
}
