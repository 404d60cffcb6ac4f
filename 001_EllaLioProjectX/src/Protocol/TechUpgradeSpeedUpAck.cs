/*
 * Protobuf message with Result, the ProTechUpgradeInfo UpgradingTech, and the id and count of
 * items used.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TechUpgradeSpeedUpAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProTechUpgradeInfo UpgradingTech { get; set; }

        [ProtoMember(3)]
        public int UseItemCount { get; set; }

        [ProtoMember(4)]
        public int UseItemId { get; set; }
    }
}
