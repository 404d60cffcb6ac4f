/*
 * Holds a record that maps an ID to a list of QuestGrandFactionRewardInfoRewardList elements.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataQuestGrandFactionRewardInfo")]
    [Serializable]
    public class ConfigDataQuestGrandFactionRewardInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Starts empty rather than null. Each element is a nested message under field 2, decoded
        /// in the order it was written, and duplicates are not merged.
        /// </summary>
        private List<QuestGrandFactionRewardInfoRewardList> _RewardList = new List<QuestGrandFactionRewardInfoRewardList>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"RewardList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestGrandFactionRewardInfoRewardList> RewardList
        {
            get { return _RewardList; }
            set { _RewardList = value; }
        }
    }
}
