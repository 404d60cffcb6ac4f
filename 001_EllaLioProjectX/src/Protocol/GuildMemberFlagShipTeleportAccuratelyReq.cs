/*
 * Protobuf request carrying one destination teleport tunnel id, a ulong.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMemberFlagShipTeleportAccuratelyReq
    {
        [ProtoMember(1)]
        public ulong DestTeleportTunnelId { get; set; }
    }
}
