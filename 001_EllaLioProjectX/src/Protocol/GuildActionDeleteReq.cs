/*
 * Protobuf request identifying one guild action by its unsigned 64-bit instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildActionDeleteReq
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }
    }
}
