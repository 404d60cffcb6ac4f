/*
 * Describes one guild building: InstanceId, Type, Level and SolarSystemId, its armor and shield
 * maxima as floats, and an int Status with that status's start and end times. Current armor and
 * shield are not included here; ProGuildBuildingBattleClientSyncInfo carries them per InstanceId.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildBuildingInfo
    {
        [ProtoMember(1)]
        public float ArmorMax { get; set; }

        [ProtoMember(2)]
        public long CurrStatusEndTime { get; set; }

        [ProtoMember(3)]
        public long CurrStatusStartTime { get; set; }

        [ProtoMember(4)]
        public ulong InstanceId { get; set; }

        [ProtoMember(5)]
        public int Level { get; set; }

        [ProtoMember(6)]
        public float ShieldMax { get; set; }

        [ProtoMember(7)]
        public int SolarSystemId { get; set; }

        [ProtoMember(8)]
        public int Status { get; set; }

        [ProtoMember(9)]
        public int Type { get; set; }
    }
}
