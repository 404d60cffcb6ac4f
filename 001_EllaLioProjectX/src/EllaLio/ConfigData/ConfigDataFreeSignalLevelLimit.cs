/*
 * Pairs an ID with a list of QuestType values and a LimitQuestId, serialized by protobuf-net under
 * tags 1 to 3.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataFreeSignalLevelLimit")]
    [Serializable]
    public class ConfigDataFreeSignalLevelLimit
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// The list is created empty and filled by deserialization, so readers never see null
        /// unless a setter assigns it. Duplicates are kept as stored, since List&lt;T&gt; does not
        /// check for them.
        /// </summary>
        private List<QuestType> _FreeSignalQuestType = new List<QuestType>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"FreeSignalQuestType", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestType> FreeSignalQuestType
        {
            get { return _FreeSignalQuestType; }
            set { _FreeSignalQuestType = value; }
        }

        private int _LimitQuestId;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"LimitQuestId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LimitQuestId
        {
            get { return _LimitQuestId; }
            set { _LimitQuestId = value; }
        }
    }
}
