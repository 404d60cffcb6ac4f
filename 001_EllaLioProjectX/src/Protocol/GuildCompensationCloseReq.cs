/*
 * Protobuf request naming the compensation to close by its unsigned 64-bit instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationCloseReq
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }
    }
}
