/*
 * Carries seven guild counters as protobuf-net fields 1 to 7, mixing signed, unsigned and 32-bit
 * and 64-bit types.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildDynamicInfo
    {
        /// <summary>
        /// An unsigned 32-bit value, so it ranges from 0 to 4294967295.
        /// </summary>
        [ProtoMember(1)]
        public uint Seq { get; set; }

        [ProtoMember(2)]
        public long Contribution { get; set; }

        [ProtoMember(3)]
        public long ContributionCurrWeek { get; set; }

        /// <summary>
        /// Declared ulong, unlike the long counters beside it, so it cannot hold a negative value.
        /// </summary>
        [ProtoMember(4)]
        public ulong DonateTradeMoneyToday { get; set; }

        [ProtoMember(5)]
        public int CompensationDonateToday { get; set; }

        [ProtoMember(6)]
        public int GuildEvaluateScore { get; set; }

        [ProtoMember(7)]
        public long InformationPointCurrWeek { get; set; }
    }
}
