/*
 * Carries a compact guild summary: alliance id and name, code name, a uint id, join policy,
 * language, logo, member count, name, base system and leader name.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Also marked System.Serializable, as is the nested ProGuildLogoInfo.
    /// </summary>
    [System.Serializable]
    [ProtoContract]
    public class ProGuildSimplestInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public string AllianceName { get; set; }

        [ProtoMember(3)]
        public string CodeName { get; set; }

        /// <summary>
        /// A uint named Guid as written, not a System.Guid.
        /// </summary>
        [ProtoMember(4)]
        public uint Guid { get; set; }

        [ProtoMember(5)]
        public int GuildJoinPolicy { get; set; }

        [ProtoMember(6)]
        public int LanguageType { get; set; }

        /// <summary>
        /// Nested logo message; a null value is left out on encode.
        /// </summary>
        [ProtoMember(7)]
        public ProGuildLogoInfo LogoInfo { get; set; }

        [ProtoMember(8)]
        public int MemberCount { get; set; }

        [ProtoMember(9)]
        public string Name { get; set; }

        /// <summary>
        /// The name is used as written.
        /// </summary>
        [ProtoMember(10)]
        public int BaseSolaySystem { get; set; }

        [ProtoMember(11)]
        public string LeaderGameUserName { get; set; }
    }
}
