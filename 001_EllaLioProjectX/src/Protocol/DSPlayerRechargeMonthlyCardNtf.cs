/*
 * Monthly card records plus a Version that is a long, as in the other recharge messages.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerRechargeMonthlyCardNtf
    {
        [ProtoMember(1)]
        public List<ProRechargeMonthlyCard> RechargeMonthlyCardList { get; set; } = new List<ProRechargeMonthlyCard>();

        [ProtoMember(2)]
        public long Version { get; set; }
    }
}
