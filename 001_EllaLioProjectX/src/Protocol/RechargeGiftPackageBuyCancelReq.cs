/*
 * Request cancelling the order identified by OrderInstanceId.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class RechargeGiftPackageBuyCancelReq
    {
        [ProtoMember(1)]
        public ulong OrderInstanceId { get; set; }
    }
}
