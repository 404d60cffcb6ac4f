using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSpaceProcessEquipAddShieldAndAttachBufLaunch
    {
        [ProtoMember(1)]
        public float ShieldRecoveryAmount { get; set; }
    }
}
