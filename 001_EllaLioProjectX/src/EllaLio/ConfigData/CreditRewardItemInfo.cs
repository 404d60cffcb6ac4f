/*
 * Describes one credit reward item for protobuf-net: a config id, a count, a faction id and a
 * StoreItemType, in fields 1 to 4, all optional.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"CreditRewardItemInfo")]
    [Serializable]
    public class CreditRewardItemInfo
    {
        /// <summary>
        /// Fields 1 to 3 are plain varints; none is required, so a field absent from the data reads
        /// as 0.
        /// </summary>
        private int _ConfigId;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"ConfigId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ConfigId
        {
            get { return _ConfigId; }
            set { _ConfigId = value; }
        }

        private int _Count;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        private int _FactionId;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"FactionId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FactionId
        {
            get { return _FactionId; }
            set { _FactionId = value; }
        }

        /// <summary>
        /// Stored as StoreItemType's numeric value, so data keeps its meaning only while that
        /// enum's numbers stay the same.
        /// </summary>
        private StoreItemType _ItemType;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ItemType", DataFormat = ProtoBuf.DataFormat.Default)]
        public StoreItemType ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }
    }
}
