/*
 * Protobuf-net message with the same three fields and tags as GuildMiningBalanceTimeInfoAck:
 * result, hour and minute.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMiningBalanceTimeResetAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int BalanceHour { get; set; }

        [ProtoMember(3)]
        public int BalanceMinute { get; set; }
    }
}
