/*
 * Notice of a delivered recharge item: its ItemId and Order, an IsFirstTimeBuy flag, and currency
 * and store item update lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class RechargeItemDeliverNtf
    {
        /// <summary>
        /// Both lists start empty and stay non-null after reading, even when nothing of that kind
        /// changed.
        /// </summary>
        [ProtoMember(1)]
        public List<ProCurrencyUpdateInfo> CurrencyUpdateList { get; set; } = new List<ProCurrencyUpdateInfo>();

        [ProtoMember(2)]
        public bool IsFirstTimeBuy { get; set; }

        [ProtoMember(3)]
        public int ItemId { get; set; }

        [ProtoMember(4)]
        public List<ProStoreItemUpdateInfo> ItemUpdateList { get; set; } = new List<ProStoreItemUpdateInfo>();

        [ProtoMember(5)]
        public ProRechargeOrder Order { get; set; }
    }
}
