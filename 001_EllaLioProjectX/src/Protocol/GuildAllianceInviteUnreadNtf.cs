/*
 * Protobuf notification carrying one alliance invite info object under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildAllianceInviteUnreadNtf
    {
        [ProtoMember(1)]
        public ProGuildAllianceInviteInfo Invite { get; set; }
    }
}
