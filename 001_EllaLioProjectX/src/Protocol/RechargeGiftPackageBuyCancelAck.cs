/*
 * Reply to an order cancel, holding the unsigned 64-bit OrderInstanceId with its Result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class RechargeGiftPackageBuyCancelAck
    {
        [ProtoMember(1)]
        public ulong OrderInstanceId { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
