/*
 * Holds a config record made of a required ID, the Grade, SkillType and Flag ints, and three
 * strings (GenericNameStrKey, IconArtResString, NameStrKey). It also has two int lists,
 * DrivingLicenseQuestIdList and LevelInfoIdList. Fields 2 to 9 follow name order and are all
 * optional on the wire. An absent value reads back as 0, null or an empty list.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataPassiveSkillInfo")]
    [Serializable]
    public class ConfigDataPassiveSkillInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// An unpacked repeated field under tag 2. An empty list writes nothing, and a newly built
        /// record starts with an empty list, not null.
        /// </summary>
        private List<int> _DrivingLicenseQuestIdList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DrivingLicenseQuestIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> DrivingLicenseQuestIdList
        {
            get { return _DrivingLicenseQuestIdList; }
            set { _DrivingLicenseQuestIdList = value; }
        }

        /// <summary>
        /// Flag is a single int, not an enum, and this class gives no meaning to its bits.
        /// </summary>
        private int _Flag;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Flag", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }

        private string _GenericNameStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"GenericNameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string GenericNameStrKey
        {
            get { return _GenericNameStrKey; }
            set { _GenericNameStrKey = value; }
        }

        /// <summary>
        /// Grade and SkillType are plain ints with no range check here. An absent value reads back
        /// as 0.
        /// </summary>
        private int _Grade;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"Grade", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Grade
        {
            get { return _Grade; }
            set { _Grade = value; }
        }

        private string _IconArtResString;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"IconArtResString", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconArtResString
        {
            get { return _IconArtResString; }
            set { _IconArtResString = value; }
        }

        /// <summary>
        /// Ints kept in stored order with duplicates intact. The class puts no length limit on the
        /// list.
        /// </summary>
        private List<int> _LevelInfoIdList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"LevelInfoIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> LevelInfoIdList
        {
            get { return _LevelInfoIdList; }
            set { _LevelInfoIdList = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private int _SkillType;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"SkillType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SkillType
        {
            get { return _SkillType; }
            set { _SkillType = value; }
        }
    }
}
