/*
 * Protobuf message naming, by game user id, the member who left.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TeamMemberLeaveNtf
    {
        [ProtoMember(1)]
        public string LeaveMemberGameUserId { get; set; }
    }
}
