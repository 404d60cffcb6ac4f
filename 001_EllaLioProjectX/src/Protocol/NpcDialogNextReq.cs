/*
 * Protobuf-net message carrying one int DialogId under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class NpcDialogNextReq
    {
        [ProtoMember(1)]
        public int DialogId { get; set; }
    }
}
