/*
 * Carries a guild member's counters and the solar system of the hangar they are driving from.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildMemberDynamicInfo
    {
        [ProtoMember(1)]
        public uint Seq { get; set; }

        [ProtoMember(2)]
        public long Contribution { get; set; }

        [ProtoMember(3)]
        public long ContributionCurrWeek { get; set; }

        /// <summary>
        /// Typed long here, while the guild-level message uses ulong for the same name.
        /// </summary>
        [ProtoMember(4)]
        public long DonateTradeMoneyToday { get; set; }

        [ProtoMember(5)]
        public int CompensationDonateToday { get; set; }

        [ProtoMember(6)]
        public long InformationPointCurrWeek { get; set; }

        [ProtoMember(7)]
        public int CurrDrivingFlagShipHangarSolarSystemId { get; set; }
    }
}
