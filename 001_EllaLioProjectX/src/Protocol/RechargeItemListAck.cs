/*
 * Reply listing recharge items with a Result and an int Version matching the request's Version
 * field.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class RechargeItemListAck
    {
        /// <summary>
        /// RechargeItemList starts empty, so readers never meet null.
        /// </summary>
        [ProtoMember(1)]
        public List<ProRechargeItem> RechargeItemList { get; set; } = new List<ProRechargeItem>();

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public int Version { get; set; }
    }
}
