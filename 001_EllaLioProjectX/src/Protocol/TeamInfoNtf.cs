/*
 * Protobuf-net notice with an unsigned team instance id and a member list that defaults to empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TeamInfoNtf
    {
        [ProtoMember(1)]
        public uint TeamInstanceId { get; set; }

        [ProtoMember(2)]
        public List<ProTeamMemberInfo> Members { get; set; } = new List<ProTeamMemberInfo>();
    }
}
