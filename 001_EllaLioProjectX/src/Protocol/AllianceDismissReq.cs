/*
 * Protobuf message holding one unsigned AllianceId, written as a varint.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceDismissReq
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }
    }
}
