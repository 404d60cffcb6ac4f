/*
 * Describes one entry of a required ID plus ConfigId, Count, a StoreItemType, NeedVitality and
 * UIShowNormalConfigId. All are plain read-write properties with no validation, serialized by
 * protobuf-net under tags 1 to 6.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataVitalityRewardInfo")]
    [Serializable]
    public class ConfigDataVitalityRewardInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _ConfigId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ConfigId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ConfigId
        {
            get { return _ConfigId; }
            set { _ConfigId = value; }
        }

        /// <summary>
        /// Count is a signed int with no range check, so 0 or a negative count passes through. A
        /// value such as -1 costs ten bytes as a non-ZigZag varint.
        /// </summary>
        private int _Count;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        /// <summary>
        /// Encoded as the enum's numeric value, so renumbering StoreItemType members changes how
        /// existing data decodes.
        /// </summary>
        private StoreItemType _ItemType;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ItemType", DataFormat = ProtoBuf.DataFormat.Default)]
        public StoreItemType ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }

        /// <summary>
        /// A NeedVitality of 0 is not written and reads back as 0, the same as an absent tag 5. A
        /// configured threshold of 0 therefore cannot be told apart from a missing one.
        /// </summary>
        private int _NeedVitality;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NeedVitality", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NeedVitality
        {
            get { return _NeedVitality; }
            set { _NeedVitality = value; }
        }

        private int _UIShowNormalConfigId;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"UIShowNormalConfigId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int UIShowNormalConfigId
        {
            get { return _UIShowNormalConfigId; }
            set { _UIShowNormalConfigId = value; }
        }
    }
}
