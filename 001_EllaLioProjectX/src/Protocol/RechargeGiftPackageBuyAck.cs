/*
 * Reply to a gift package purchase: the ProRechargeOrder and an int Result.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class RechargeGiftPackageBuyAck
    {
        [ProtoMember(1)]
        public ProRechargeOrder Order { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
