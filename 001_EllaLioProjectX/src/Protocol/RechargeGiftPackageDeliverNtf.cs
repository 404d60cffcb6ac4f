/*
 * Notice of a delivered gift package: its GiftPackageId and Order, plus the currency and store
 * item updates it carries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class RechargeGiftPackageDeliverNtf
    {
        /// <summary>
        /// Both update lists start empty, so a delivery with only one kind of update still reads as
        /// two non-null lists.
        /// </summary>
        [ProtoMember(1)]
        public List<ProCurrencyUpdateInfo> CurrencyUpdateList { get; set; } = new List<ProCurrencyUpdateInfo>();

        [ProtoMember(2)]
        public int GiftPackageId { get; set; }

        [ProtoMember(3)]
        public List<ProStoreItemUpdateInfo> ItemUpdateList { get; set; } = new List<ProStoreItemUpdateInfo>();

        [ProtoMember(4)]
        public ProRechargeOrder Order { get; set; }
    }
}
