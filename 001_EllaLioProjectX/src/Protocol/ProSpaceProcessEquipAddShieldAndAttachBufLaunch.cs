/*
 * The shield counterpart of the energy message: a recovery amount plus an optional buff-attach
 * launch message.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSpaceProcessEquipAddShieldAndAttachBufLaunch
    {
        [ProtoMember(1)]
        public float ShieldRecoveryAmount { get; set; }

        [ProtoMember(2)]
        public ProSpaceProcessEquipAttachBufLaunch AttachBufInfo { get; set; }
    }
}
