/*
 * Maps a required integer ID to RewardList, a list of QuestRewardInfo entries written as nested
 * messages under tag 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildActionAdditionRewardInfo")]
    [Serializable]
    public class ConfigDataGuildActionAdditionRewardInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Initialized empty so a row with no rewards yields an empty list rather than null.
        /// </summary>
        private List<QuestRewardInfo> _RewardList = new List<QuestRewardInfo>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"RewardList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestRewardInfo> RewardList
        {
            get { return _RewardList; }
            set { _RewardList = value; }
        }
    }
}
