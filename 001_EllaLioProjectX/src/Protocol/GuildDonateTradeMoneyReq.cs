/*
 * Protobuf request carrying the integer DonateTradeMoney amount under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildDonateTradeMoneyReq
    {
        [ProtoMember(1)]
        public int DonateTradeMoney { get; set; }
    }
}
