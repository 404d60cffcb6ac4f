/*
 * Protobuf message holding one uint AllianceId as field 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceMemberLeaveReq
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }
    }
}
