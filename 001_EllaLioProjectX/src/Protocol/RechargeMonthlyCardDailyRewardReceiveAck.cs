/*
 * Reply to a daily reward claim for one MonthlyCardId, with Result and the currency and store item
 * updates it produced.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class RechargeMonthlyCardDailyRewardReceiveAck
    {
        /// <summary>
        /// Both update lists start empty, so a failed or empty claim still reads back as two
        /// non-null lists.
        /// </summary>
        [ProtoMember(1)]
        public List<ProCurrencyUpdateInfo> CurrencyUpdateList { get; set; } = new List<ProCurrencyUpdateInfo>();

        [ProtoMember(2)]
        public List<ProStoreItemUpdateInfo> ItemUpdateList { get; set; } = new List<ProStoreItemUpdateInfo>();

        [ProtoMember(3)]
        public int MonthlyCardId { get; set; }

        [ProtoMember(4)]
        public int Result { get; set; }
    }
}
