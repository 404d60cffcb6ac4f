/*
 * Protobuf-net reply with an int result plus the invited user's game id and name strings.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TeamInviteAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public string InviteGameUserId { get; set; }

        [ProtoMember(3)]
        public string InviteUserName { get; set; }
    }
}
