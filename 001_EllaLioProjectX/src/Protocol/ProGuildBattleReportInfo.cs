/*
 * Summarizes one guild battle: attacker and defender guilds, money and ship-loss figures per side
 * and in total, status times, type, status and solar system. Four lists break the figures down
 * through ProGuildBattleGuildBuildingSimpleInfo, ProGuildBattleGuildKillLostStatInfo,
 * ProGuildBattlePlayerKillLostStatInfo and ProGuildBattleShipLostStatInfo, and each list starts
 * empty. The two guild infos are nested messages that are null when omitted.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildBattleReportInfo
    {
        /// <summary>
        /// Money figures here are doubles, written as fixed 8-byte values rather than varints,
        /// while ship counts are ints.
        /// </summary>
        [ProtoMember(1)]
        public double AttackerKillingLostBindMoney { get; set; }

        [ProtoMember(2)]
        public int AttackerSelfLostShipCount { get; set; }

        [ProtoMember(3)]
        public long CurrStatusEndTime { get; set; }

        [ProtoMember(4)]
        public long CurrStatusStartTime { get; set; }

        [ProtoMember(5)]
        public double DefenderKillingLostBindMoney { get; set; }

        [ProtoMember(6)]
        public int DefenderSelfLostShipCount { get; set; }

        [ProtoMember(7)]
        public long EndTime { get; set; }

        [ProtoMember(8)]
        public ulong GuildBattleInstanceId { get; set; }

        [ProtoMember(9)]
        public List<ProGuildBattleGuildBuildingSimpleInfo> GuildBuildingSimpleInfoList { get; set; } = new List<ProGuildBattleGuildBuildingSimpleInfo>();

        [ProtoMember(10)]
        public List<ProGuildBattleGuildKillLostStatInfo> GuildKillLostStatInfoList { get; set; } = new List<ProGuildBattleGuildKillLostStatInfo>();

        [ProtoMember(11)]
        public bool IsAttackerWin { get; set; }

        [ProtoMember(12)]
        public int NpcGuildConfigId { get; set; }

        [ProtoMember(13)]
        public List<ProGuildBattlePlayerKillLostStatInfo> PlayerKillLostStatInfoList { get; set; } = new List<ProGuildBattlePlayerKillLostStatInfo>();

        [ProtoMember(14)]
        public List<ProGuildBattleShipLostStatInfo> ShipLostStatInfoList { get; set; } = new List<ProGuildBattleShipLostStatInfo>();

        [ProtoMember(15)]
        public int SolarSystemId { get; set; }

        /// <summary>
        /// Field 16 is the first field here whose key needs two bytes, since (16 &lt;&lt; 3) = 128
        /// no longer fits a single varint byte.
        /// </summary>
        [ProtoMember(16)]
        public long StartTime { get; set; }

        [ProtoMember(17)]
        public int Status { get; set; }

        [ProtoMember(18)]
        public double TotalKillingLostBindMoney { get; set; }

        [ProtoMember(19)]
        public int TotalSelfLostShipCount { get; set; }

        [ProtoMember(20)]
        public int Type { get; set; }

        /// <summary>
        /// A ushort, so Version spans 0 to 65535. protobuf-net writes it as an unsigned varint.
        /// </summary>
        [ProtoMember(21)]
        public ushort Version { get; set; }

        [ProtoMember(22)]
        public ProGuildSimplestInfo AttackerGuildInfo { get; set; }

        [ProtoMember(23)]
        public ProGuildSimplestInfo DefenderGuildInfo { get; set; }
    }
}
