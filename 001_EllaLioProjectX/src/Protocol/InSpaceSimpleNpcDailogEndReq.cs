/*
 * Protobuf-net contract holding one int start dialog id as field 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class InSpaceSimpleNpcDailogEndReq
    {
        [ProtoMember(1)]
        public int StartDailogId { get; set; }
    }
}
