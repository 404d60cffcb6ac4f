/*
 * Holds a record that maps an ID to a list of int values in AdditionRewardList.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataQuestAdditionRewardListInfo")]
    [Serializable]
    public class ConfigDataQuestAdditionRewardListInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// The list is not packed, so each int is written as its own varint under field 2. An empty
        /// list writes nothing and reads back empty.
        /// </summary>
        private List<int> _AdditionRewardList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AdditionRewardList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> AdditionRewardList
        {
            get { return _AdditionRewardList; }
            set { _AdditionRewardList = value; }
        }
    }
}
