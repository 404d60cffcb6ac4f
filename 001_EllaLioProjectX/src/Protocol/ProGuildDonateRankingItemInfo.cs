/*
 * Carries one guild donation ranking entry over protobuf-net, pairing a player summary with that
 * player's current-week count.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildDonateRankingItemInfo
    {
        /// <summary>
        /// A signed 64-bit value, so it can hold totals above the int range.
        /// </summary>
        [ProtoMember(1)]
        public long DonateCountCurrWeek { get; set; }

        [ProtoMember(2)]
        public ProPlayerSimplestInfo Player { get; set; }
    }
}
