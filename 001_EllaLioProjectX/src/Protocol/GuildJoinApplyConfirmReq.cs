/*
 * Protobuf request with an agree flag and the applying player's game user id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildJoinApplyConfirmReq
    {
        [ProtoMember(1)]
        public bool Agree { get; set; }

        [ProtoMember(2)]
        public string PlayerGameUserId { get; set; }
    }
}
