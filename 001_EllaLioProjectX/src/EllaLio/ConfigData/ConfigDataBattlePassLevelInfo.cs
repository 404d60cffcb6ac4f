/*
 * Defines one protobuf-net record for a level entry: an ID, a Level number, a TemplateId and two
 * lists of QuestRewardInfo objects, RewardList and UpgradedRewardList. The properties only pass
 * values to and from their fields. QuestRewardInfo items are written as nested messages under tags
 * 3 and 5.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataBattlePassLevelInfo")]
    [Serializable]
    public class ConfigDataBattlePassLevelInfo
    {
        private int _ID;
        /// <summary>
        /// ID is the only member marked IsRequired, so it is written even at 0. The other ints are
        /// left out at 0 and read back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _Level;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        /// <summary>
        /// Both reward lists start empty, so an entry with no rewards deserializes to an empty list
        /// rather than null.
        /// </summary>
        private List<QuestRewardInfo> _RewardList = new List<QuestRewardInfo>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"RewardList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestRewardInfo> RewardList
        {
            get { return _RewardList; }
            set { _RewardList = value; }
        }

        private int _TemplateId;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"TemplateId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TemplateId
        {
            get { return _TemplateId; }
            set { _TemplateId = value; }
        }

        private List<QuestRewardInfo> _UpgradedRewardList = new List<QuestRewardInfo>();
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"UpgradedRewardList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestRewardInfo> UpgradedRewardList
        {
            get { return _UpgradedRewardList; }
            set { _UpgradedRewardList = value; }
        }
    }
}
