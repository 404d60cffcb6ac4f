/*
 * Protobuf-net message carrying two ulong tunnel ids, with the destination at tag 1 and the source
 * at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMemberShipUseTeleportTunnelReq
    {
        [ProtoMember(1)]
        public ulong DestTeleportTunnelId { get; set; }

        [ProtoMember(2)]
        public ulong SrcTeleportTunnelId { get; set; }
    }
}
