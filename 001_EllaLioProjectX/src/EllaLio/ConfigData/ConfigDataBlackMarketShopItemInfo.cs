/*
 * Defines one protobuf-net record for a shop item: an ID, a Category and ItemType, a PayType and
 * Price, a DefaultOrderCount, and two item references, MineralConfigID and NormalItemID. The
 * properties are plain field pass-throughs with no checks. Nothing here ties the chosen ItemType
 * to which of the two item IDs is filled in.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataBlackMarketShopItemInfo")]
    [Serializable]
    public class ConfigDataBlackMarketShopItemInfo
    {
        private int _ID;
        /// <summary>
        /// Only ID carries IsRequired, so it is written even when 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Category, ItemType and PayType are enums stored under tags 2, 4 and 7 in the default
        /// format. Renumbering a tag or an enum value would change how existing data reads back.
        /// </summary>
        private ResourceShopItemCategory _Category;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Category", DataFormat = ProtoBuf.DataFormat.Default)]
        public ResourceShopItemCategory Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        private int _DefaultOrderCount;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DefaultOrderCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DefaultOrderCount
        {
            get { return _DefaultOrderCount; }
            set { _DefaultOrderCount = value; }
        }

        private BlackMarketShopItemType _ItemType;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ItemType", DataFormat = ProtoBuf.DataFormat.Default)]
        public BlackMarketShopItemType ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }

        private int _MineralConfigID;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"MineralConfigID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int MineralConfigID
        {
            get { return _MineralConfigID; }
            set { _MineralConfigID = value; }
        }

        private int _NormalItemID;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"NormalItemID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NormalItemID
        {
            get { return _NormalItemID; }
            set { _NormalItemID = value; }
        }

        private BlackMarketShopPayType _PayType;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"PayType", DataFormat = ProtoBuf.DataFormat.Default)]
        public BlackMarketShopPayType PayType
        {
            get { return _PayType; }
            set { _PayType = value; }
        }

        /// <summary>
        /// Price is a plain int with no lower bound here. A negative value would be varint-encoded
        /// in ten bytes because of the TwosComplement format.
        /// </summary>
        private int _Price;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"Price", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Price
        {
            get { return _Price; }
            set { _Price = value; }
        }
    }
}
