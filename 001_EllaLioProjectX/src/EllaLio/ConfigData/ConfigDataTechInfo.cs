/*
 * Holds one entry keyed by ID: an integer Flag, an icon string, a name string key, a TechType
 * value, and two lists, LevelInfoIdList of ints and PropertyCategoryList of PropertyCategory
 * values. These map to protobuf-net tags 1 to 7, and only the ID is required.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataTechInfo")]
    [Serializable]
    public class ConfigDataTechInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _Flag;
        /// <summary>
        /// Flag is a plain signed int; a value of 0 is not written and reads back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Flag", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }

        private string _IconArtResString;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IconArtResString", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconArtResString
        {
            get { return _IconArtResString; }
            set { _IconArtResString = value; }
        }

        private List<int> _LevelInfoIdList = new List<int>();
        /// <summary>
        /// Each int in the list is a TwosComplement varint. The member is not marked packed, so
        /// each element is written with its own tag 4. The list starts empty, so absent data gives
        /// an empty list, not null.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"LevelInfoIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> LevelInfoIdList
        {
            get { return _LevelInfoIdList; }
            set { _LevelInfoIdList = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private List<PropertyCategory> _PropertyCategoryList = new List<PropertyCategory>();
        /// <summary>
        /// Like LevelInfoIdList, this list starts empty; protobuf-net appends decoded
        /// PropertyCategory values in wire order.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"PropertyCategoryList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<PropertyCategory> PropertyCategoryList
        {
            get { return _PropertyCategoryList; }
            set { _PropertyCategoryList = value; }
        }

        private TechType _Type;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"Type", DataFormat = ProtoBuf.DataFormat.Default)]
        public TechType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
    }
}
