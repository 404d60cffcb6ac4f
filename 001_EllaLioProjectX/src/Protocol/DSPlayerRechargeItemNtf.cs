/*
 * Recharge item records plus a Version, which is a long here, not an int.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerRechargeItemNtf
    {
        [ProtoMember(1)]
        public List<ProRechargeItem> RechargeItemList { get; set; } = new List<ProRechargeItem>();

        [ProtoMember(2)]
        public long Version { get; set; }
    }
}
