/*
 * Defines a protobuf-net record with a required int ID, a ChipCategory enum and a DependLevel int,
 * each property a plain field pass-through.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataCharChipSlotInfo")]
    [Serializable]
    public class ConfigDataCharChipSlotInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private PropertyCategory _ChipCategory;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ChipCategory", DataFormat = ProtoBuf.DataFormat.Default)]
        public PropertyCategory ChipCategory
        {
            get { return _ChipCategory; }
            set { _ChipCategory = value; }
        }

        /// <summary>
        /// DependLevel is an unchecked int, so 0 or a negative value is stored as given. A value of
        /// 0 is omitted on write.
        /// </summary>
        private int _DependLevel;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DependLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DependLevel
        {
            get { return _DependLevel; }
            set { _DependLevel = value; }
        }
    }
}
