/*
 * Protobuf reply carrying a result code and the dismissed fleet's id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetDismissAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong FleetId { get; set; }
    }
}
