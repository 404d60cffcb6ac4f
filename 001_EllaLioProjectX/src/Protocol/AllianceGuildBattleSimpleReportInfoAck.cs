/*
 * Protobuf message with a report list in field 1, initialised empty rather than null, and a Result
 * code in field 2.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceGuildBattleSimpleReportInfoAck
    {
        [ProtoMember(1)]
        public List<ProGuildBattleSimpleReportInfo> GuildBattleSimpleReportInfoList { get; set; } = new List<ProGuildBattleSimpleReportInfo>();

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
