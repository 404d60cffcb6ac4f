/*
 * Protobuf message carrying a single uint field, AllianceId, with tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceInfoReq
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }
    }
}
