/*
 * Protobuf-net message carrying one int NpcId under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class NpcDialogStartReq
    {
        [ProtoMember(1)]
        public int NpcId { get; set; }
    }
}
