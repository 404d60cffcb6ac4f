/*
 * Protobuf request carrying a single unsigned 64-bit instance id under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationCreateReq
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }
    }
}
