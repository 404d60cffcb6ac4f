/*
 * Protobuf acknowledgement returning an integer result and a list of simple guild battle report
 * infos, initialized to an empty list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBattleSimpleReportInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProGuildBattleSimpleReportInfo> GuildBattleSimpleReportInfoList { get; set; } = new List<ProGuildBattleSimpleReportInfo>();
    }
}
