/*
 * Protobuf notification naming the fleet id and the departing member's game user id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetMemberLeaveNtf
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }

        [ProtoMember(2)]
        public string GameUserId { get; set; }
    }
}
