/*
 * Protobuf-net notice carrying one int failure reason under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceSelfTeleportFailNtf
    {
        [ProtoMember(1)]
        public int FailedReason { get; set; }
    }
}
