/*
 * Protobuf acknowledgement returning an integer result and the list of alliance invites, which
 * defaults to empty instead of null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildAllianceInviteListAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProGuildAllianceInviteInfo> InviteList { get; set; } = new List<ProGuildAllianceInviteInfo>();
    }
}
