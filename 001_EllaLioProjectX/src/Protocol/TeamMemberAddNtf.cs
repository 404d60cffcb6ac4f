/*
 * Protobuf message wrapping one ProTeamMemberInfo, Member, at field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TeamMemberAddNtf
    {
        [ProtoMember(1)]
        public ProTeamMemberInfo Member { get; set; }
    }
}
