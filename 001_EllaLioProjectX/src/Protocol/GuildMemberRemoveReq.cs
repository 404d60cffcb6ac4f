/*
 * Protobuf-net message whose single field, tag 1, is a player id string.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMemberRemoveReq
    {
        [ProtoMember(1)]
        public string PlayerGameUserId { get; set; }
    }
}
