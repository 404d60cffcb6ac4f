/*
 * Protobuf request carrying an unsigned client version and a report's unsigned 64-bit instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildBattleReportInfoReq
    {
        [ProtoMember(1)]
        public uint ClientVersion { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }
    }
}
