/*
 * Protobuf-net message sending an hour and a minute as two ints at tags 1 and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMiningBalanceTimeResetReq
    {
        [ProtoMember(1)]
        public int BalanceTimeHour { get; set; }

        [ProtoMember(2)]
        public int BalanceTimeMinute { get; set; }
    }
}
