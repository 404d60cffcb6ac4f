/*
 * Protobuf reply with a result code, the fleet id and the commander's game user id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetSetCommanderAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong FleetId { get; set; }

        [ProtoMember(3)]
        public string GameUserId { get; set; }
    }
}
