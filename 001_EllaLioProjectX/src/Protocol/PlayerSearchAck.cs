/*
 * Protobuf-net message wrapping one ProPlayerSimplestInfo under tag 1, null if unset.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerSearchAck
    {
        [ProtoMember(1)]
        public ProPlayerSimplestInfo Info { get; set; }
    }
}
