using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSpaceProcessEquipShipShield2ExtraShieldAndAttachBuff2SelfLaunch
    {
        [ProtoMember(1)]
        public float ShipShieldReducePercent { get; set; }
    }
}
