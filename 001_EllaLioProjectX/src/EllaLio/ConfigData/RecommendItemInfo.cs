/*
 * Identifies one item by a config id together with a StoreItemType, serialized under protobuf tags
 * 1 and 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"RecommendItemInfo")]
    [Serializable]
    public class RecommendItemInfo
    {
        private int _ConfigId;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"ConfigId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ConfigId
        {
            get { return _ConfigId; }
            set { _ConfigId = value; }
        }

        private StoreItemType _ItemType;
        /// <summary>
        /// Unset, ItemType reads as StoreItemType_Ship (0), so an entry with only ConfigId filled
        /// in carries the ship type.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ItemType", DataFormat = ProtoBuf.DataFormat.Default)]
        public StoreItemType ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }
    }
}
