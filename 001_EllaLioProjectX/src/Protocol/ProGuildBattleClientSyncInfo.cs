/*
 * Describes one guild battle's current state: type, an int Status with its start and end times,
 * attacker and defender guilds, an NpcGuildConfigId, and per-building values in
 * BuildingBattleInfos. Besides the protobuf contract, it is marked [System.Serializable].
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [System.Serializable]
    [ProtoContract]
    public class ProGuildBattleClientSyncInfo
    {
        [ProtoMember(1)]
        public int BattleType { get; set; }

        /// <summary>
        /// Holds ProGuildBuildingBattleClientSyncInfo entries, which are also Serializable. The
        /// list starts empty.
        /// </summary>
        [ProtoMember(2)]
        public List<ProGuildBuildingBattleClientSyncInfo> BuildingBattleInfos { get; set; } = new List<ProGuildBuildingBattleClientSyncInfo>();

        [ProtoMember(3)]
        public long CurrStatusEndTime { get; set; }

        [ProtoMember(4)]
        public long CurrStatusStartTime { get; set; }

        [ProtoMember(5)]
        public ulong InstanceId { get; set; }

        [ProtoMember(6)]
        public int NpcGuildConfigId { get; set; }

        [ProtoMember(7)]
        public long StatTime { get; set; }

        [ProtoMember(8)]
        public ProGuildSimplestInfo AttackerGuild { get; set; }

        [ProtoMember(9)]
        public ProGuildSimplestInfo DefenderGuild { get; set; }

        [ProtoMember(10)]
        public int Status { get; set; }
    }
}
