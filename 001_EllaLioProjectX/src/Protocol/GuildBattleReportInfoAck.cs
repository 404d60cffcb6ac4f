/*
 * Protobuf acknowledgement returning an integer result and one detailed guild battle report info
 * object.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBattleReportInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProGuildBattleReportInfo ReportInfo { get; set; }
    }
}
