/*
 * Protobuf reply with a result code, a fleet id, a game user id and one unsigned fleet position
 * id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetTransferPositionAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong FleetId { get; set; }

        [ProtoMember(3)]
        public string GameUserId { get; set; }

        [ProtoMember(4)]
        public uint FleetPositionId { get; set; }
    }
}
