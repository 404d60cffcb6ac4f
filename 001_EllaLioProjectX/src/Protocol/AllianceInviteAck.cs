/*
 * Protobuf message pairing a Result code with a nested invite record in field 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceInviteAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProAllianceInviteInfo Invite { get; set; }
    }
}
