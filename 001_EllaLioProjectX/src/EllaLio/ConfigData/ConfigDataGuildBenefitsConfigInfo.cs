/*
 * Describes one guild benefit entry as a protobuf-net row. It holds a required ID, the enums Type,
 * SubType and SubRank, a list of QuestRewardInfo benefits, a list of integer condition parameters,
 * an icon path, a name key and a TextTemplateId. No rule here links Type to SubType or gives the
 * parameters a meaning; the class only stores and returns them.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildBenefitsConfigInfo")]
    [Serializable]
    public class ConfigDataGuildBenefitsConfigInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Each benefit is a nested QuestRewardInfo message under tag 2. The list starts empty, so
        /// a row with none reads as an empty list.
        /// </summary>
        private List<QuestRewardInfo> _Benefits = new List<QuestRewardInfo>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Benefits", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestRewardInfo> Benefits
        {
            get { return _Benefits; }
            set { _Benefits = value; }
        }

        /// <summary>
        /// Plain ints under tag 3, with no count or order enforced here. A row without parameters
        /// yields Count 0, not null.
        /// </summary>
        private List<int> _CondParameterList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"CondParameterList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> CondParameterList
        {
            get { return _CondParameterList; }
            set { _CondParameterList = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// The three enum columns (tags 6, 7 and 9) are written as their integer values, so
        /// renumbering enum members changes how existing rows decode.
        /// </summary>
        private SubRankType _SubRank;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"SubRank", DataFormat = ProtoBuf.DataFormat.Default)]
        public SubRankType SubRank
        {
            get { return _SubRank; }
            set { _SubRank = value; }
        }

        private GuildBenefitsSubType _SubType;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"SubType", DataFormat = ProtoBuf.DataFormat.Default)]
        public GuildBenefitsSubType SubType
        {
            get { return _SubType; }
            set { _SubType = value; }
        }

        /// <summary>
        /// Stored as a bare int. The value 0 is omitted on write and reads back as 0.
        /// </summary>
        private int _TextTemplateId;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"TextTemplateId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TextTemplateId
        {
            get { return _TextTemplateId; }
            set { _TextTemplateId = value; }
        }

        private GuildBenefitsType _Type;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"Type", DataFormat = ProtoBuf.DataFormat.Default)]
        public GuildBenefitsType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
    }
}
