/*
 * Protobuf-net contract holding one uint scene instance id as field 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class InSpaceNpcDialogConfirmReq
    {
        [ProtoMember(1)]
        public uint SceneInstanceId { get; set; }
    }
}
