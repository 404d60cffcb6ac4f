/*
 * Level, experience and currency balances of the player, with credit currencies as a list of
 * records and a Version.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerLevelMiscNtf
    {
        [ProtoMember(1)]
        public long AFKExp { get; set; }

        /// <summary>
        /// The money and gala balances are ulong, so none of them can hold a negative value.
        /// </summary>
        [ProtoMember(2)]
        public ulong BindMoney { get; set; }

        [ProtoMember(3)]
        public long DailyExpAchieved { get; set; }

        /// <summary>
        /// ExpCurr is a uint, unlike the long AFKExp and DailyExpAchieved fields above it.
        /// </summary>
        [ProtoMember(4)]
        public uint ExpCurr { get; set; }

        [ProtoMember(5)]
        public ulong GuildGala { get; set; }

        [ProtoMember(6)]
        public int Level { get; set; }

        [ProtoMember(7)]
        public ulong PanGala { get; set; }

        [ProtoMember(8)]
        public ulong RealMoney { get; set; }

        [ProtoMember(9)]
        public ulong TradeMoney { get; set; }

        [ProtoMember(10)]
        public int Version { get; set; }

        [ProtoMember(11)]
        public List<ProCreditCurrencyInfo> CreditCurrencyList { get; set; } = new List<ProCreditCurrencyInfo>();
    }
}
