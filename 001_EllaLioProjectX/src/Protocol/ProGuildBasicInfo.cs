/*
 * Collects a guild's summary data: ids, name and code name, alliance id, name and logo, leader,
 * and base solar system and station. It also holds Manifesto, Announcement and WalletAnnouncement
 * texts and several refresh and deadline times as longs. Further fields carry MemberCount, a
 * Version and flags such as NpcGuild and HaveOccupiedSolarSystem. Both logo sub-messages stay null
 * when omitted.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildBasicInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public string AllianceName { get; set; }

        [ProtoMember(3)]
        public string CodeName { get; set; }

        [ProtoMember(4)]
        public uint GuildId { get; set; }

        [ProtoMember(5)]
        public string Name { get; set; }

        [ProtoMember(6)]
        public int LanguageType { get; set; }

        [ProtoMember(7)]
        public int JoinPolicy { get; set; }

        [ProtoMember(8)]
        public ProGuildLogoInfo LogoInfo { get; set; }

        [ProtoMember(9)]
        public ProAllianceLogoInfo AllianceLogo { get; set; }

        [ProtoMember(10)]
        public string GuildLeader { get; set; }

        [ProtoMember(11)]
        public int BaseSolarSystem { get; set; }

        [ProtoMember(12)]
        public int BaseStation { get; set; }

        [ProtoMember(13)]
        public string Manifesto { get; set; }

        [ProtoMember(14)]
        public string Announcement { get; set; }

        [ProtoMember(15)]
        public long DismissEndTime { get; set; }

        /// <summary>
        /// From here on, field numbers exceed 15, so each key takes two bytes. Field 16 as a varint
        /// key is (16 &lt;&lt; 3) | 0 = 128, which needs two varint bytes.
        /// </summary>
        [ProtoMember(16)]
        public long LeaderTransferEndTime { get; set; }

        [ProtoMember(17)]
        public string LeaderTransferTargetUserId { get; set; }

        [ProtoMember(18)]
        public long NextDailyRefreshTime { get; set; }

        [ProtoMember(19)]
        public long NextWeeklyRefreshTime { get; set; }

        [ProtoMember(20)]
        public string WalletAnnouncement { get; set; }

        /// <summary>
        /// An unset hour or minute reads back as 0, the same as a time of 00:00, so these two ints
        /// alone cannot show whether a time was chosen. Field 23 is a separate flag.
        /// </summary>
        [ProtoMember(21)]
        public int ReinforcementEndHour { get; set; }

        [ProtoMember(22)]
        public int ReinforcementEndMinuts { get; set; }

        [ProtoMember(23)]
        public bool ReinforcementTimeHasSetted { get; set; }

        /// <summary>
        /// This is unsigned 32-bit, written as an unsigned varint.
        /// </summary>
        [ProtoMember(24)]
        public uint Version { get; set; }

        [ProtoMember(25)]
        public int MemberCount { get; set; }

        [ProtoMember(26)]
        public bool HaveOccupiedSolarSystem { get; set; }

        [ProtoMember(27)]
        public bool NpcGuild { get; set; }

        [ProtoMember(28)]
        public bool IsAutomaticCompensation { get; set; }

        [ProtoMember(29)]
        public long CreateTime { get; set; }
    }
}
