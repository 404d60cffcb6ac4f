/*
 * Protobuf reply with a result code, fleet id, game user id and a list of unsigned fleet position
 * ids, which starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetMemberRetireAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong FleetId { get; set; }

        [ProtoMember(3)]
        public string GameUserId { get; set; }

        [ProtoMember(4)]
        public List<uint> FleetPositionId { get; set; } = new List<uint>();
    }
}
