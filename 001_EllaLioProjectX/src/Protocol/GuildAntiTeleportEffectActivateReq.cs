/*
 * Protobuf request naming one anti-teleport effect by its unsigned instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildAntiTeleportEffectActivateReq
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }
    }
}
