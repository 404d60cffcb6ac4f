/*
 * Protobuf message holding one unsigned AllianceId as field 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceGuildBattleSimpleReportInfoReq
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }
    }
}
