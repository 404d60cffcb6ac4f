/*
 * An energy recovery amount paired with a nested buff-attach launch message, which is null when
 * absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSpaceProcessEquipAddEnergyAndAttachBufLaunch
    {
        [ProtoMember(1)]
        public float EnergyRecoveryAmount { get; set; }

        [ProtoMember(2)]
        public ProSpaceProcessEquipAttachBufLaunch AttachBufInfo { get; set; }
    }
}
