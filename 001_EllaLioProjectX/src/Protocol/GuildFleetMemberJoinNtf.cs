/*
 * Protobuf notification with a fleet id and one member's basic info record.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetMemberJoinNtf
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }

        [ProtoMember(2)]
        public ProGuildFleetMemberBasicInfo MemberInfo { get; set; }
    }
}
