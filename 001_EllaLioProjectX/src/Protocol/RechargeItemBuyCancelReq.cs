using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Request cancelling the order identified by OrderInstanceId.
    /// </summary>
    [ProtoContract]
    public class RechargeItemBuyCancelReq
    {
        [ProtoMember(1)]
        public ulong OrderInstanceId { get; set; }
    }
}
