/*
 * Recharge order records plus a long Version, the same shape as the other recharge notifications.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerRechargeOrderNtf
    {
        [ProtoMember(1)]
        public List<ProRechargeOrder> RechargeOrderList { get; set; } = new List<ProRechargeOrder>();

        [ProtoMember(2)]
        public long Version { get; set; }
    }
}
