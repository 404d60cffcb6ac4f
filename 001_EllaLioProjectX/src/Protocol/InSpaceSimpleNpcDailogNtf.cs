/*
 * Protobuf-net contract with start and end dialog ids, a uint watch target object id and a nested
 * ProNpcDNId.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class InSpaceSimpleNpcDailogNtf
    {
        [ProtoMember(1)]
        public int EndDailogId { get; set; }

        [ProtoMember(2)]
        public ProNpcDNId ReplaceNpc { get; set; }

        [ProtoMember(3)]
        public int StartDailogId { get; set; }

        [ProtoMember(4)]
        public uint WatchTargetObjId { get; set; }
    }
}
