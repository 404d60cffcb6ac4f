/*
 * Protobuf reply holding a result code and a simple info record for the created fleet.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetCreateAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProGuildFleetSimpleInfo FleetSimpleInfo { get; set; }
    }
}
