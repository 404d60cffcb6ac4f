/*
 * Protobuf message holding one string, InvitePlayerName, at field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TeamInviteNtf
    {
        [ProtoMember(1)]
        public string InvitePlayerName { get; set; }
    }
}
