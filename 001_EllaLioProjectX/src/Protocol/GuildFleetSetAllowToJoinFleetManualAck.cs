/*
 * Protobuf reply with a result code, a fleet id and the resulting manual join flag.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetSetAllowToJoinFleetManualAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong FleetId { get; set; }

        [ProtoMember(3)]
        public bool AllowToJoinFleetManual { get; set; }
    }
}
