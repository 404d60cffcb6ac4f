/*
 * A protobuf-net contract for a character profession row: an ID, two lists of nested entries,
 * three string keys and one int. Each list starts empty, so a row whose data lacks entries still
 * yields a list; absent strings stay null and the int stays 0.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataCharProfessionInfo")]
    [Serializable]
    public class ConfigDataCharProfessionInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Deserialization adds the stored entries to this initial list. A list swapped in through
        /// the setter replaces whatever was read.
        /// </summary>
        private List<CharProfessionInfoAutoAddProperties> _AutoAddProperties = new List<CharProfessionInfoAutoAddProperties>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AutoAddProperties", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CharProfessionInfoAutoAddProperties> AutoAddProperties
        {
            get { return _AutoAddProperties; }
            set { _AutoAddProperties = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private string _FeatureStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"FeatureStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string FeatureStrKey
        {
            get { return _FeatureStrKey; }
            set { _FeatureStrKey = value; }
        }

        private List<CharProfessionInfoInitPropertiesBasic> _InitPropertiesBasic = new List<CharProfessionInfoInitPropertiesBasic>();
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"InitPropertiesBasic", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CharProfessionInfoInitPropertiesBasic> InitPropertiesBasic
        {
            get { return _InitPropertiesBasic; }
            set { _InitPropertiesBasic = value; }
        }

        private int _LeveUpPropertiesFree4Add;
        /// <summary>
        /// Stored data is matched by tag number alone, so the property can be renamed in code
        /// without touching data, but tag 6 must stay.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"LeveUpPropertiesFree4Add", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LeveUpPropertiesFree4Add
        {
            get { return _LeveUpPropertiesFree4Add; }
            set { _LeveUpPropertiesFree4Add = value; }
        }

        private string _NameStrKey;
        /// <summary>
        /// Tag 7 is last because the tags after ID follow alphabetical order. A new field needs a
        /// fresh tag rather than a slot in that order.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }
    }
}
