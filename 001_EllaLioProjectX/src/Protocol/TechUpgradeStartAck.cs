/*
 * Protobuf message with Result and a ProTechUpgradeInfo UpgradingTech, which is null when it was
 * not sent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TechUpgradeStartAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProTechUpgradeInfo UpgradingTech { get; set; }
    }
}
