/*
 * Protobuf request carrying one compensation instance id as an unsigned 64-bit value.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationReq
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }
    }
}
