/*
 * Protobuf acknowledgement returning the DonateTradeMoney amount as an integer plus an integer
 * result.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildDonateTradeMoneyAck
    {
        [ProtoMember(1)]
        public int DonateTradeMoney { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
