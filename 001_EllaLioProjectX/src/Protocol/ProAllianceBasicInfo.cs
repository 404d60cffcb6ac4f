/*
 * Protobuf-net message of seventeen fields. It holds a uint AllianceId, string Announcement and
 * Name, the creating user's id and name, the creating guild's code, id and name, a long
 * CreateTime, an int LanguageType, the leader guild's code, id and name, a nested
 * ProAllianceLogoInfo, and three int counts.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProAllianceBasicInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public string Announcement { get; set; }

        [ProtoMember(3)]
        public string CreateGameUserId { get; set; }

        [ProtoMember(4)]
        public string CreateGameUserName { get; set; }

        [ProtoMember(5)]
        public string CreateGuildCode { get; set; }

        [ProtoMember(6)]
        public uint CreateGuildId { get; set; }

        [ProtoMember(7)]
        public string CreateGuildName { get; set; }

        [ProtoMember(8)]
        public long CreateTime { get; set; }

        [ProtoMember(9)]
        public int LanguageType { get; set; }

        /// <summary>
        /// The same leader guild code, id and name appear in ProAllianceSimplestInfo, but there at
        /// tags 2 to 4 instead of 10 to 12.
        /// </summary>
        [ProtoMember(10)]
        public string LeaderGuildCode { get; set; }

        [ProtoMember(11)]
        public uint LeaderGuildId { get; set; }

        [ProtoMember(12)]
        public string LeaderGuildName { get; set; }

        /// <summary>
        /// Nested logo, null unless set; ProAllianceSimplestInfo.LogoInfo has the same type.
        /// </summary>
        [ProtoMember(13)]
        public ProAllianceLogoInfo Logo { get; set; }

        [ProtoMember(14)]
        public string Name { get; set; }

        [ProtoMember(15)]
        public int OccupiedSolarSystemCount { get; set; }

        [ProtoMember(16)]
        public int TotalGameUserCount { get; set; }

        [ProtoMember(17)]
        public int TotalGuildCount { get; set; }
    }
}
