/*
 * Protobuf acknowledgement returning diplomacy details: alliance, guild and player lists, each
 * empty by default rather than null, plus two boolean list flags, an integer result and an integer
 * version.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildDiplomacyDetailInfoAck
    {
        [ProtoMember(1)]
        public List<ProAllianceBasicInfo> AllianceInfo { get; set; } = new List<ProAllianceBasicInfo>();

        /// <summary>
        /// The same two boolean flags as the request, EnemyList and FriendlyList, but at tags 2 and
        /// 3 here rather than 1 and 2.
        /// </summary>
        [ProtoMember(2)]
        public bool EnemyList { get; set; }

        [ProtoMember(3)]
        public bool FriendlyList { get; set; }

        [ProtoMember(4)]
        public int Result { get; set; }

        [ProtoMember(5)]
        public int Version { get; set; }

        [ProtoMember(6)]
        public List<ProGuildSimplestInfo> GuildInfo { get; set; } = new List<ProGuildSimplestInfo>();

        [ProtoMember(7)]
        public List<ProPlayerSimplestInfo> PlayerInfo { get; set; } = new List<ProPlayerSimplestInfo>();
    }
}
