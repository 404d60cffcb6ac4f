/*
 * Protobuf-net message whose one field, tag 1, is a ulong instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMessageDeleteReq
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }
    }
}
