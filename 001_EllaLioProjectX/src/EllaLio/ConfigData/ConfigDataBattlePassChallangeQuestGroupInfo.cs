/*
 * Holds one protobuf-net record with an ID, an Index, a list of int quest entries and a
 * TemplateId. Each property only reads or writes its backing field, so no value is checked or
 * derived.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataBattlePassChallangeQuestGroupInfo")]
    [Serializable]
    public class ConfigDataBattlePassChallangeQuestGroupInfo
    {
        private int _ID;
        /// <summary>
        /// IsRequired makes ID be written even when it is 0. The other ints are left out of the
        /// output at 0 and read back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _Index;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        /// <summary>
        /// Starts empty, so a record with no QuestList entries reads back as an empty list. Each
        /// element is its own tag 3 varint entry because the list is not packed.
        /// </summary>
        private List<int> _QuestList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"QuestList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> QuestList
        {
            get { return _QuestList; }
            set { _QuestList = value; }
        }

        private int _TemplateId;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"TemplateId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TemplateId
        {
            get { return _TemplateId; }
            set { _TemplateId = value; }
        }
    }
}
