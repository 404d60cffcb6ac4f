/*
 * Faction credit state: a quest completion count, the weekly rewards taken as ints, a long cancel
 * time, level reward records, NPC quest records and a Version.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSFactionInfoNtf
    {
        [ProtoMember(1)]
        public int CreditQuestCompleteTimes { get; set; }

        [ProtoMember(2)]
        public List<int> CreditQuestWeeklyRewardGetList { get; set; } = new List<int>();

        [ProtoMember(3)]
        public long NextCancelableTime { get; set; }

        [ProtoMember(4)]
        public int Version { get; set; }

        [ProtoMember(5)]
        public List<ProFactionCreditLevelRewardInfo> FactionCreditLevelRewardInfoList { get; set; } = new List<ProFactionCreditLevelRewardInfo>();

        /// <summary>
        /// Credit values are floats keyed by id, the same float type FactionCreditModifyNtf uses
        /// for its AddCreditValue.
        /// </summary>
        [ProtoMember(6)]
        public List<ProIdFloatValueInfo> FactionCreditList { get; set; } = new List<ProIdFloatValueInfo>();

        [ProtoMember(7)]
        public List<ProFactionCreditNpcQuestInfo> FactionCreditNpcQuestInfoList { get; set; } = new List<ProFactionCreditNpcQuestInfo>();
    }
}
