/*
 * Protobuf acknowledgement returning an integer result and the list of guild teleport tunnels,
 * which starts empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildAvailableTeleportTunnelInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProGuildTeleportTunnelInfo> TunnelList { get; set; } = new List<ProGuildTeleportTunnelInfo>();
    }
}
