/*
 * Gives one guild battle from one side's view: SelfGuildInfo and EnemyGuildInfo, an IsWin flag, a
 * GroupType, a BuildingType and that side's money figures, plus times, status, type and solar
 * system. ProGuildBattleReportInfo carries a GuildBattleInstanceId field of the same ulong type.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildBattleSimpleReportInfo
    {
        [ProtoMember(1)]
        public int BuildingType { get; set; }

        [ProtoMember(2)]
        public long CurrStatusEndTime { get; set; }

        [ProtoMember(3)]
        public long CurrStatusStartTime { get; set; }

        [ProtoMember(4)]
        public long EndTime { get; set; }

        [ProtoMember(5)]
        public int GroupType { get; set; }

        [ProtoMember(6)]
        public ulong GuildBattleInstanceId { get; set; }

        [ProtoMember(7)]
        public bool IsWin { get; set; }

        [ProtoMember(8)]
        public double KillingLostBindMoney { get; set; }

        [ProtoMember(9)]
        public int NpcGuildConfigId { get; set; }

        [ProtoMember(10)]
        public double SelfLostBindMoney { get; set; }

        [ProtoMember(11)]
        public int SolarSystemId { get; set; }

        [ProtoMember(12)]
        public long StartTime { get; set; }

        [ProtoMember(13)]
        public int Status { get; set; }

        [ProtoMember(14)]
        public int Type { get; set; }

        /// <summary>
        /// Fields 15 and 16 are nested messages that are null when omitted, and field 16 is the
        /// first one with a two-byte key.
        /// </summary>
        [ProtoMember(15)]
        public ProGuildSimplestInfo EnemyGuildInfo { get; set; }

        [ProtoMember(16)]
        public ProGuildSimplestInfo SelfGuildInfo { get; set; }
    }
}
