using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Request claiming the daily reward of the card MonthlyCardId.
    /// </summary>
    [ProtoContract]
    public class RechargeMonthlyCardDailyRewardReceiveReq
    {
        [ProtoMember(1)]
        public int MonthlyCardId { get; set; }
    }
}
