/*
 * Reply to a level reward claim: the same GrandFaction and Id fields as the request, an int
 * Result, and currency and store item updates.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FactionCreditLevelRewardAck
    {
        [ProtoMember(1)]
        public int GrandFaction { get; set; }

        [ProtoMember(2)]
        public int Id { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }

        /// <summary>
        /// The same update lists, under the same tags, as FactionCreditQuestWeeklyRewardAck.
        /// </summary>
        [ProtoMember(4)]
        public List<ProCurrencyUpdateInfo> UpdateCurrency { get; set; } = new List<ProCurrencyUpdateInfo>();

        [ProtoMember(5)]
        public List<ProStoreItemUpdateInfo> UpdateItem { get; set; } = new List<ProStoreItemUpdateInfo>();
    }
}
