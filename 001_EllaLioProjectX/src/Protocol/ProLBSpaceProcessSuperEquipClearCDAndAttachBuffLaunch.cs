/*
 * Wraps only the attach-buff launch data for the ClearCD-and-attach-buff super-equipment event.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch
    {
        [ProtoMember(1)]
        public ProSpaceProcessEquipAttachBufLaunch AttachBufInfo { get; set; }
    }
}
