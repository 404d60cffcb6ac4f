/*
 * Holds a record with StartQuestLevel and EndQuestLevel bounds, an ItemDropInfoId, and a list of
 * QuestRewardInfo entries, all in protobuf-net fields keyed by the required ID.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataQuestAdditionRewardInfo")]
    [Serializable]
    public class ConfigDataQuestAdditionRewardInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// EndQuestLevel is field 2 and StartQuestLevel is field 5. Nothing here checks that start
        /// is not above end, so a start of 10 and an end of 5 are both kept as given.
        /// </summary>
        private int _EndQuestLevel;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"EndQuestLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int EndQuestLevel
        {
            get { return _EndQuestLevel; }
            set { _EndQuestLevel = value; }
        }

        /// <summary>
        /// A plain int id; this record stores only the number, and no lookup happens here.
        /// </summary>
        private int _ItemDropInfoId;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ItemDropInfoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ItemDropInfoId
        {
            get { return _ItemDropInfoId; }
            set { _ItemDropInfoId = value; }
        }

        /// <summary>
        /// Starts empty, so a record with no reward entries exposes an empty list rather than null.
        /// </summary>
        private List<QuestRewardInfo> _RewardList = new List<QuestRewardInfo>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"RewardList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestRewardInfo> RewardList
        {
            get { return _RewardList; }
            set { _RewardList = value; }
        }

        private int _StartQuestLevel;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"StartQuestLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int StartQuestLevel
        {
            get { return _StartQuestLevel; }
            set { _StartQuestLevel = value; }
        }
    }
}
