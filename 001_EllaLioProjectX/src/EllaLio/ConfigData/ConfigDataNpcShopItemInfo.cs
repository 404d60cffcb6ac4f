/*
 * Holds one shop entry as integer ids and counts, a Price paired with a CurrencyType, a DescStrKey
 * string, and a StoreItemType under Type. A DependFactionId and a DependFactionCredit sit as
 * separate fields. Every member after the required ID is an optional protobuf-net field, numbered
 * 2 to 11 in name order. Unset zeros and nulls are therefore left out on the wire and read back as
 * 0 or null.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcShopItemInfo")]
    [Serializable]
    public class ConfigDataNpcShopItemInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// An int with no range check in this class. A ConfigID of 0 is not written and reads back
        /// as 0.
        /// </summary>
        private int _ConfigID;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ConfigID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ConfigID
        {
            get { return _ConfigID; }
            set { _ConfigID = value; }
        }

        /// <summary>
        /// An enum member with DataFormat.Default, which protobuf-net writes as the enum's integer
        /// value. Renumbering the enum's members changes what stored data decodes to.
        /// </summary>
        private CurrencyType _CurrencyType;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"CurrencyType", DataFormat = ProtoBuf.DataFormat.Default)]
        public CurrencyType CurrencyType
        {
            get { return _CurrencyType; }
            set { _CurrencyType = value; }
        }

        /// <summary>
        /// A count of 0 is not written and reads back as 0, so a missing default and a default of
        /// zero look the same.
        /// </summary>
        private int _DefaultOrderCount;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"DefaultOrderCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DefaultOrderCount
        {
            get { return _DefaultOrderCount; }
            set { _DefaultOrderCount = value; }
        }

        /// <summary>
        /// DependFactionCredit and DependFactionId are separate fields, tags 5 and 6. This class
        /// does not tie them together, so a reader has to check both.
        /// </summary>
        private int _DependFactionCredit;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"DependFactionCredit", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DependFactionCredit
        {
            get { return _DependFactionCredit; }
            set { _DependFactionCredit = value; }
        }

        private int _DependFactionId;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"DependFactionId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DependFactionId
        {
            get { return _DependFactionId; }
            set { _DependFactionId = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        /// <summary>
        /// A plain int, so a price above int.MaxValue cannot be stored. Negative values are kept
        /// but cost ten bytes as two's-complement varints.
        /// </summary>
        private int _Price;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"Price", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        /// <summary>
        /// No check here ties SaleCountLimit to DefaultOrderCount. Both are independent ints that
        /// read back as 0 when absent.
        /// </summary>
        private int _SaleCountLimit;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"SaleCountLimit", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SaleCountLimit
        {
            get { return _SaleCountLimit; }
            set { _SaleCountLimit = value; }
        }

        /// <summary>
        /// ShopItemType is a raw int while Type below is the StoreItemType enum. The two are
        /// distinct fields, tags 10 and 11, and neither is derived from the other.
        /// </summary>
        private int _ShopItemType;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"ShopItemType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ShopItemType
        {
            get { return _ShopItemType; }
            set { _ShopItemType = value; }
        }

        private StoreItemType _Type;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"Type", DataFormat = ProtoBuf.DataFormat.Default)]
        public StoreItemType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
    }
}
