using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Notice carrying the ProRechargeMonthlyCard that has expired.
    /// </summary>
    [ProtoContract]
    public class RechargeMonthlyCardExpireNtf
    {
        [ProtoMember(1)]
        public ProRechargeMonthlyCard MonthlyCard { get; set; }
    }
}
