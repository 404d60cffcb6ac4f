/*
 * Holds four integers under protobuf tags 1 to 4 as plain read-write properties with no checks.
 * Any value, including zero or a negative, passes through serialization unchanged.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataTradeBuyNpcShopInfo")]
    [Serializable]
    public class ConfigDataTradeBuyNpcShopInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _ShopItemListID;
        /// <summary>
        /// Unlike ID, tags 2 to 4 are optional, so a value of 0 is not written. A field of 0 and an
        /// absent field read back the same. A negative value such as -3 costs ten bytes, because
        /// TwosComplement is not ZigZag.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ShopItemListID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ShopItemListID
        {
            get { return _ShopItemListID; }
            set { _ShopItemListID = value; }
        }

        private int _SolarSystemId;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"SolarSystemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SolarSystemId
        {
            get { return _SolarSystemId; }
            set { _SolarSystemId = value; }
        }

        private int _StationId;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"StationId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int StationId
        {
            get { return _StationId; }
            set { _StationId = value; }
        }
    }
}
