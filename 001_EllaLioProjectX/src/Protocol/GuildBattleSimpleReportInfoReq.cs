/*
 * Protobuf request carrying an unsigned completed simple report count and the instance id of the
 * last completed simple report.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBattleSimpleReportInfoReq
    {
        [ProtoMember(1)]
        public uint CompletedSimpleReportCount { get; set; }

        [ProtoMember(2)]
        public ulong LastCompletedSimpleReportInstanceId { get; set; }
    }
}
