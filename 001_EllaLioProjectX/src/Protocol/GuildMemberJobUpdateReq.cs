/*
 * Protobuf-net message sending an IsAppoint flag, a Jobs int and a target player id string at tags
 * 1 to 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMemberJobUpdateReq
    {
        [ProtoMember(1)]
        public bool IsAppoint { get; set; }

        [ProtoMember(2)]
        public int Jobs { get; set; }

        [ProtoMember(3)]
        public string PlayerGameUserId { get; set; }
    }
}
