/*
 * Describes one auction entry under protobuf-net tags 1 to 6: an item given by ItemId and
 * ItemType, a DefaultBuyCount, an IsGuildPurchase flag and a MarketPrice. ID is the only required
 * field and is written even when zero. The remaining fields are plain values with no checks.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataAuctionItemInfo")]
    [Serializable]
    public class ConfigDataAuctionItemInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _DefaultBuyCount;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DefaultBuyCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DefaultBuyCount
        {
            get { return _DefaultBuyCount; }
            set { _DefaultBuyCount = value; }
        }

        private bool _IsGuildPurchase;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IsGuildPurchase", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsGuildPurchase
        {
            get { return _IsGuildPurchase; }
            set { _IsGuildPurchase = value; }
        }

        private int _ItemId;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ItemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ItemId
        {
            get { return _ItemId; }
            set { _ItemId = value; }
        }

        private StoreItemType _ItemType;
        /// <summary>
        /// ItemType is serialized as its underlying StoreItemType integer, so ItemId is read
        /// together with whatever that number maps to.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"ItemType", DataFormat = ProtoBuf.DataFormat.Default)]
        public StoreItemType ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }

        private long _MarketPrice;
        /// <summary>
        /// MarketPrice is a long written as a 64-bit varint. It can hold values beyond int's limit
        /// of 2,147,483,647, which the int fields of this type cannot.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"MarketPrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long MarketPrice
        {
            get { return _MarketPrice; }
            set { _MarketPrice = value; }
        }
    }
}
