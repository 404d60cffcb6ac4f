using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildAvailableTeleportTunnelInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
