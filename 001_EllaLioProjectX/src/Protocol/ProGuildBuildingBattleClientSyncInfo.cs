/*
 * Gives one building's current and maximum armor and shield as floats under its InstanceId. It is
 * the element type of ProGuildBattleClientSyncInfo.BuildingBattleInfos and is likewise
 * [System.Serializable].
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [System.Serializable]
    [ProtoContract]
    public class ProGuildBuildingBattleClientSyncInfo
    {
        [ProtoMember(1)]
        public float ArmorCurr { get; set; }

        [ProtoMember(2)]
        public float ArmorMax { get; set; }

        [ProtoMember(3)]
        public float ShieldCurr { get; set; }

        [ProtoMember(4)]
        public float ShieldMax { get; set; }

        [ProtoMember(5)]
        public ulong InstanceId { get; set; }
    }
}
