/*
 * Protobuf notification with a fleet id and a member basic info list, initialized empty so it is
 * not null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetMemberListUpdateNtf
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }

        [ProtoMember(2)]
        public List<ProGuildFleetMemberBasicInfo> MemberList { get; set; } = new List<ProGuildFleetMemberBasicInfo>();
    }
}
