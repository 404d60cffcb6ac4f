using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Request naming the recharge ItemId to buy.
    /// </summary>
    [ProtoContract]
    public class RechargeItemBuyReq
    {
        [ProtoMember(1)]
        public int ItemId { get; set; }
    }
}
