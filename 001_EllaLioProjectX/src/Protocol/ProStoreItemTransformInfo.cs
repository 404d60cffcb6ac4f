/*
 * Protobuf contract holding a FromIndex and ToIndex pair together with an unsigned 64-bit
 * ToInstanceId.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProStoreItemTransformInfo
    {
        [ProtoMember(1)]
        public int FromIndex { get; set; }

        [ProtoMember(2)]
        public int ToIndex { get; set; }

        [ProtoMember(3)]
        public ulong ToInstanceId { get; set; }
    }
}
