using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildTradeItemInfo")]
    [Serializable]
    public class ConfigDataGuildTradeItemInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private int _ItemId;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ItemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ItemId
        {
            get { return _ItemId; }
            set { _ItemId = value; }
        }

        private StoreItemType _ItemType;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ItemType", DataFormat = ProtoBuf.DataFormat.Default)]
        public StoreItemType ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }

        private long _MaxPurchasePrice;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"MaxPurchasePrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long MaxPurchasePrice
        {
            get { return _MaxPurchasePrice; }
            set { _MaxPurchasePrice = value; }
        }

        private int _MinPurchasePrice;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"MinPurchasePrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int MinPurchasePrice
        {
            get { return _MinPurchasePrice; }
            set { _MinPurchasePrice = value; }
        }

        private int _PurchasePrice;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"PurchasePrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int PurchasePrice
        {
            get { return _PurchasePrice; }
            set { _PurchasePrice = value; }
        }
    }
}
