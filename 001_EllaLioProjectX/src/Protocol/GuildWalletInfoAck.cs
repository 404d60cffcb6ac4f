/*
 * Protobuf-net message returning wallet data under tags 1 to 8. It carries a ulong
 * CountInformationPoints, a donation ranking list, an int result, a solar system count, an
 * announcement string, a currency log list, and two long donation totals for today and the week.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildWalletInfoAck
    {
        [ProtoMember(1)]
        public ulong CountInformationPoints { get; set; }

        /// <summary>
        /// This list and the currency log list at tag 6 start empty, so missing tags yield zero
        /// entries instead of null.
        /// </summary>
        [ProtoMember(2)]
        public List<ProGuildDonateRankingItemInfo> DonateRankingList { get; set; } = new List<ProGuildDonateRankingItemInfo>();

        [ProtoMember(3)]
        public int Result { get; set; }

        [ProtoMember(4)]
        public int SolarSystemCount { get; set; }

        [ProtoMember(5)]
        public string WalletAnnouncement { get; set; }

        [ProtoMember(6)]
        public List<ProGuildCurrencyLogInfo> CurrencyLogInfo { get; set; } = new List<ProGuildCurrencyLogInfo>();

        [ProtoMember(7)]
        public long DonateTradeMoneyToday { get; set; }

        [ProtoMember(8)]
        public long DonateTradeMoneyWeek { get; set; }
    }
}
