/*
 * Holds one level entry keyed by ID. It has integer values such as Level, PlayerLevelRequire,
 * TimeCost, CharacterScore and BufId4Captain, and three lists of CostInfo, ConfIdLevelInfo and
 * CommonPropertyInfo entries, under protobuf-net tags 1 to 9. Only the ID is required. The class
 * stores the lists but checks none of their contents.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataTechLevelInfo")]
    [Serializable]
    public class ConfigDataTechLevelInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _BufId4Captain;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BufId4Captain", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BufId4Captain
        {
            get { return _BufId4Captain; }
            set { _BufId4Captain = value; }
        }

        private int _CharacterScore;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"CharacterScore", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CharacterScore
        {
            get { return _CharacterScore; }
            set { _CharacterScore = value; }
        }

        private List<CostInfo> _CostList = new List<CostInfo>();
        /// <summary>
        /// All three lists start empty, so an entry without tag 4, 5 or 8 still exposes an empty
        /// list. protobuf-net appends decoded entries, so reusing an object for a second read adds
        /// to what it already holds.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"CostList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CostInfo> CostList
        {
            get { return _CostList; }
            set { _CostList = value; }
        }

        private List<ConfIdLevelInfo> _DependTechList = new List<ConfIdLevelInfo>();
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"DependTechList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ConfIdLevelInfo> DependTechList
        {
            get { return _DependTechList; }
            set { _DependTechList = value; }
        }

        private int _Level;
        /// <summary>
        /// Level and PlayerLevelRequire are signed ints with no range check here; a value of 0 is
        /// omitted on write and reads back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        private int _PlayerLevelRequire;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"PlayerLevelRequire", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerLevelRequire
        {
            get { return _PlayerLevelRequire; }
            set { _PlayerLevelRequire = value; }
        }

        private List<CommonPropertyInfo> _PropertiesList = new List<CommonPropertyInfo>();
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"PropertiesList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonPropertyInfo> PropertiesList
        {
            get { return _PropertiesList; }
            set { _PropertiesList = value; }
        }

        private int _TimeCost;
        /// <summary>
        /// TimeCost is a signed varint; a negative value is accepted as it is and costs ten bytes
        /// on the wire.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"TimeCost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TimeCost
        {
            get { return _TimeCost; }
            set { _TimeCost = value; }
        }
    }
}
