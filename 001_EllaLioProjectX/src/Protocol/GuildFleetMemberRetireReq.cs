/*
 * Protobuf request with a fleet id, a list of unsigned fleet position ids (tag 2, starts empty)
 * and a game user id.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetMemberRetireReq
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }

        [ProtoMember(2)]
        public List<uint> FleetPositionId { get; set; } = new List<uint>();

        [ProtoMember(3)]
        public string GameUserId { get; set; }
    }
}
