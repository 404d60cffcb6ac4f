/*
 * Protobuf request naming one compensation by its unsigned 64-bit instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationConfirmReq
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }
    }
}
