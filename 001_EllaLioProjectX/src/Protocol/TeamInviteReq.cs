/*
 * Protobuf message naming a target player both by name and by game user id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TeamInviteReq
    {
        [ProtoMember(1)]
        public string DestPlayerName { get; set; }

        [ProtoMember(2)]
        public string DestGameUserId { get; set; }
    }
}
