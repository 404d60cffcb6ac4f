/*
 * Gives, for one BuildingType, the attacker's and the defender's current armor and shield values
 * as four floats, each a fixed 4 bytes on the wire.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildBattleGuildBuildingSimpleInfo
    {
        [ProtoMember(1)]
        public float AttackerBuildingArmorPercentCurr { get; set; }

        [ProtoMember(2)]
        public float AttackerBuildingShieldPercentCurr { get; set; }

        [ProtoMember(3)]
        public int BuildingType { get; set; }

        [ProtoMember(4)]
        public float DefenderBuildingArmorPercentCurr { get; set; }

        [ProtoMember(5)]
        public float DefenderBuildingShieldPercentCurr { get; set; }
    }
}
