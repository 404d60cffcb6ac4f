/*
 * Reply to a ranking query: Result, the RankingListType and QueryTopNum, a Score and CurrRank, and
 * three lists of ranked entries for players, guilds and alliances.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class RankingListInfoQueryAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int RankingListType { get; set; }

        [ProtoMember(3)]
        public int QueryTopNum { get; set; }

        [ProtoMember(4)]
        public int Score { get; set; }

        [ProtoMember(5)]
        public int CurrRank { get; set; }

        /// <summary>
        /// The player, guild and alliance lists each start empty, so a reader can test Count on all
        /// three without null checks.
        /// </summary>
        [ProtoMember(6)]
        public List<ProRankingPlayerInfo> PlayerList { get; set; } = new List<ProRankingPlayerInfo>();

        [ProtoMember(7)]
        public List<ProRankingGuildInfo> GuildList { get; set; } = new List<ProRankingGuildInfo>();

        [ProtoMember(8)]
        public List<ProRankingAllianceInfo> AllianceList { get; set; } = new List<ProRankingAllianceInfo>();
    }
}
