/*
 * Protobuf-net message carrying one string Name under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerSearchReq
    {
        [ProtoMember(1)]
        public string Name { get; set; }
    }
}
