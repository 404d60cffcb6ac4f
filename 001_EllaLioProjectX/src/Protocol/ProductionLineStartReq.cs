/*
 * Request to start a production line: which blueprint and how many, which LineIndex to use, and an
 * unsigned 64-bit CaptainInstanceId.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProductionLineStartReq
    {
        [ProtoMember(1)]
        public int BlueprintIndexId { get; set; }

        [ProtoMember(2)]
        public int BlueprintCount { get; set; }

        [ProtoMember(3)]
        public int LineIndex { get; set; }

        [ProtoMember(4)]
        public ulong CaptainInstanceId { get; set; }
    }
}
