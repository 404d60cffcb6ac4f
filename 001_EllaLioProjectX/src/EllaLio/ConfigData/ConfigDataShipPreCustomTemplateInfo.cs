/*
 * Describes one ship pre-custom template row for protobuf-net. It holds a required ID, a
 * ShipConfId, a name key and three slot lists: high slots as ConfHighSlotInfo messages, and middle
 * and low slots as plain int lists. The accessors are plain, so no slot count or ID is checked
 * against a ship here.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataShipPreCustomTemplateInfo")]
    [Serializable]
    public class ConfigDataShipPreCustomTemplateInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Nested messages under tag 2; the low and middle slot lists at tags 3 and 4 hold bare
        /// ints instead, so the three lists differ in shape.
        /// </summary>
        private List<ConfHighSlotInfo> _HighSlotInfo = new List<ConfHighSlotInfo>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"HighSlotInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ConfHighSlotInfo> HighSlotInfo
        {
            get { return _HighSlotInfo; }
            set { _HighSlotInfo = value; }
        }

        /// <summary>
        /// Tag 3, declared before MiddleSlotInfo at tag 4; entries are written as one varint each
        /// in list order, and duplicates are kept.
        /// </summary>
        private List<int> _LowSlot = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"LowSlot", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> LowSlot
        {
            get { return _LowSlot; }
            set { _LowSlot = value; }
        }

        private List<int> _MiddleSlotInfo = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"MiddleSlotInfo", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> MiddleSlotInfo
        {
            get { return _MiddleSlotInfo; }
            set { _MiddleSlotInfo = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private int _ShipConfId;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"ShipConfId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ShipConfId
        {
            get { return _ShipConfId; }
            set { _ShipConfId = value; }
        }
    }
}
