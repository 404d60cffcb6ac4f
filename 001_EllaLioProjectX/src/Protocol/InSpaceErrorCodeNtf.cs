/*
 * Protobuf-net contract carrying one int error code, which is 0 when absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class InSpaceErrorCodeNtf
    {
        [ProtoMember(1)]
        public int ErrorCode { get; set; }
    }
}
