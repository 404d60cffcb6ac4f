/*
 * Protobuf-net message holding one bool, Isclockwise, under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProArroundTargetCtxSnapshot
    {
        [ProtoMember(1)]
        public bool Isclockwise { get; set; }
    }
}
