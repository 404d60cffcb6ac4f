/*
 * Pairs a float shield reduction percentage with the attach-buff launch data held in
 * AttachBufInfo.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSpaceProcessEquipShipShield2ExtraShieldAndAttachBuff2SelfLaunch
    {
        [ProtoMember(1)]
        public float ShipShieldReducePercent { get; set; }

        [ProtoMember(2)]
        public ProSpaceProcessEquipAttachBufLaunch AttachBufInfo { get; set; }
    }
}
