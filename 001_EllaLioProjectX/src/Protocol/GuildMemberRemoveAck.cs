/*
 * Protobuf-net message carrying a player id string at tag 1 and an int result code at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMemberRemoveAck
    {
        [ProtoMember(1)]
        public string PlayerGameUserId { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
