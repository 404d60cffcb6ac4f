/*
 * A config record with a required ID and one integer DefaultSaleCount under tag 2, both
 * two's-complement varints in protobuf-net.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcShopItemSaleCountInfo")]
    [Serializable]
    public class ConfigDataNpcShopItemSaleCountInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// An optional field: a count of 0 is not written, and an absent count reads back as 0.
        /// Zero and missing therefore look the same.
        /// </summary>
        private int _DefaultSaleCount;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DefaultSaleCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DefaultSaleCount
        {
            get { return _DefaultSaleCount; }
            set { _DefaultSaleCount = value; }
        }
    }
}
