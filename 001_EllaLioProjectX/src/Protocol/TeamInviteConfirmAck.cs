/*
 * Protobuf-net reply holding one int result under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TeamInviteConfirmAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
