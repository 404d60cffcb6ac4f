/*
 * Describes a template through ids it refers to: a ship config id, a default booster equip id, and
 * three slot lists. One list holds ConfHighSlotInfo entries and the other two hold plain integers.
 * All six members are protobuf-net fields numbered 1 to 6, and only ID is required. Zero ints and
 * empty lists are therefore left out when written.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcShipTemplateInfo")]
    [Serializable]
    public class ConfigDataNpcShipTemplateInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// An optional int: a value of 0 is not written, and it reads back as 0 when absent.
        /// </summary>
        private int _DefaultBoosterEquipConfId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DefaultBoosterEquipConfId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DefaultBoosterEquipConfId
        {
            get { return _DefaultBoosterEquipConfId; }
            set { _DefaultBoosterEquipConfId = value; }
        }

        /// <summary>
        /// Entries are nested ConfHighSlotInfo records, while the low and middle slot lists below
        /// hold bare integers.
        /// </summary>
        private List<ConfHighSlotInfo> _HighSlotInfo = new List<ConfHighSlotInfo>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"HighSlotInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ConfHighSlotInfo> HighSlotInfo
        {
            get { return _HighSlotInfo; }
            set { _HighSlotInfo = value; }
        }

        /// <summary>
        /// Repeated but not packed, so each integer goes out as its own tagged varint. Entry order
        /// is kept and duplicates are not removed.
        /// </summary>
        private List<int> _LowSlot = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"LowSlot", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> LowSlot
        {
            get { return _LowSlot; }
            set { _LowSlot = value; }
        }

        private List<int> _MiddleSlotInfo = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"MiddleSlotInfo", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> MiddleSlotInfo
        {
            get { return _MiddleSlotInfo; }
            set { _MiddleSlotInfo = value; }
        }

        /// <summary>
        /// Tag 6 is the last field. The members after ID are numbered in name order, and stored
        /// data is keyed by these numbers, not by the names.
        /// </summary>
        private int _ShipConfId;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"ShipConfId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ShipConfId
        {
            get { return _ShipConfId; }
            set { _ShipConfId = value; }
        }
    }
}
