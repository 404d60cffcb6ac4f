using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Request naming the MonthlyCardId to buy.
    /// </summary>
    [ProtoContract]
    public class RechargeMonthlyCardBuyReq
    {
        [ProtoMember(1)]
        public int MonthlyCardId { get; set; }
    }
}
