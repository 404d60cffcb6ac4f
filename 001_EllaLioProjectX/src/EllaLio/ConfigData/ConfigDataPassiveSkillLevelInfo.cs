/*
 * Holds one level entry made of a required ID, the BindMoneyCost, CharacterScore and SkillPoint
 * ints, a BufId and a PlayerLevelRequire. It also holds a property threshold split into a
 * PropertyCategory and an int, and two lists of ConfIdLevelInfo entries. The fields carry
 * requirements and costs only, and no checks run in this class.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataPassiveSkillLevelInfo")]
    [Serializable]
    public class ConfigDataPassiveSkillLevelInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Costs are ints, so values above int.MaxValue cannot be stored. A cost of 0 is not
        /// written.
        /// </summary>
        private int _BindMoneyCost;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BindMoneyCost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BindMoneyCost
        {
            get { return _BindMoneyCost; }
            set { _BindMoneyCost = value; }
        }

        private int _BufId;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"BufId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BufId
        {
            get { return _BufId; }
            set { _BufId = value; }
        }

        private int _CharacterScore;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"CharacterScore", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CharacterScore
        {
            get { return _CharacterScore; }
            set { _CharacterScore = value; }
        }

        /// <summary>
        /// Each entry is a nested ConfIdLevelInfo record under tag 5. DependTechList under tag 8
        /// uses the same entry type.
        /// </summary>
        private List<ConfIdLevelInfo> _DependPassiveSkillList = new List<ConfIdLevelInfo>();
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"DependPassiveSkillList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ConfIdLevelInfo> DependPassiveSkillList
        {
            get { return _DependPassiveSkillList; }
            set { _DependPassiveSkillList = value; }
        }

        /// <summary>
        /// Typed as the PropertyCategory enum rather than an int id and written as its integer
        /// value. The threshold paired with it sits in the separate tag 7 field.
        /// </summary>
        private PropertyCategory _DependPropertiesBasicId;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"DependPropertiesBasicId", DataFormat = ProtoBuf.DataFormat.Default)]
        public PropertyCategory DependPropertiesBasicId
        {
            get { return _DependPropertiesBasicId; }
            set { _DependPropertiesBasicId = value; }
        }

        private int _DependPropertiesBasicValue;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"DependPropertiesBasicValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DependPropertiesBasicValue
        {
            get { return _DependPropertiesBasicValue; }
            set { _DependPropertiesBasicValue = value; }
        }

        private List<ConfIdLevelInfo> _DependTechList = new List<ConfIdLevelInfo>();
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"DependTechList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ConfIdLevelInfo> DependTechList
        {
            get { return _DependTechList; }
            set { _DependTechList = value; }
        }

        /// <summary>
        /// A zero is not written and reads back as 0, so an absent requirement and a requirement of
        /// 0 look the same.
        /// </summary>
        private int _PlayerLevelRequire;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"PlayerLevelRequire", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerLevelRequire
        {
            get { return _PlayerLevelRequire; }
            set { _PlayerLevelRequire = value; }
        }

        /// <summary>
        /// SkillPoint, tag 10, is the last field. Tags 2 to 10 follow name order after the ID, and
        /// stored data is keyed by these numbers.
        /// </summary>
        private int _SkillPoint;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"SkillPoint", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SkillPoint
        {
            get { return _SkillPoint; }
            set { _SkillPoint = value; }
        }
    }
}
