/*
 * Carries one alliance invitation. It holds the alliance's id, name, logo, language and member
 * guild count, the invitee guild id, and the inviter's user id, name, guild code, guild id and
 * guild name, plus create and expire times. Guild and alliance ids are unsigned, while user ids
 * and guild codes travel as strings.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildAllianceInviteInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public int AllianceLanguageType { get; set; }

        [ProtoMember(3)]
        public ProAllianceLogoInfo AllianceLogo { get; set; }

        [ProtoMember(4)]
        public int AllianceMemberGuildCount { get; set; }

        [ProtoMember(5)]
        public string AllianceName { get; set; }

        [ProtoMember(6)]
        public long CreateTime { get; set; }

        [ProtoMember(7)]
        public long ExpireTime { get; set; }

        [ProtoMember(8)]
        public ulong InstanceId { get; set; }

        [ProtoMember(9)]
        public uint InviteeGuildId { get; set; }

        [ProtoMember(10)]
        public string InviterGameUserId { get; set; }

        [ProtoMember(11)]
        public string InviterGameUserName { get; set; }

        [ProtoMember(12)]
        public string InviterGuildCode { get; set; }

        [ProtoMember(13)]
        public uint InviterGuildId { get; set; }

        [ProtoMember(14)]
        public string InviterGuildName { get; set; }
    }
}
