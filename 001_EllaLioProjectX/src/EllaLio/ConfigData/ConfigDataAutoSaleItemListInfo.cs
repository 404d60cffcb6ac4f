/*
 * Pairs a required ID with an integer AutoSaleItemList in a protobuf-net contract.
 * AutoSaleItemList is a single int under tag 2, not a collection. Only ID is always written.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataAutoSaleItemListInfo")]
    [Serializable]
    public class ConfigDataAutoSaleItemListInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _AutoSaleItemList;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AutoSaleItemList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AutoSaleItemList
        {
            get { return _AutoSaleItemList; }
            set { _AutoSaleItemList = value; }
        }
    }
}
