/*
 * Protobuf-net message carrying a single int error code under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ServerDisconnectNtf
    {
        [ProtoMember(1)]
        public int ErrorCode { get; set; }
    }
}
