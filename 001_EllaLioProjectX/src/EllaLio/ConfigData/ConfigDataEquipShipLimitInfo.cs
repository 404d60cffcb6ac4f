/*
 * Pairs a required ID with a list of ship IDs for protobuf-net. ShipIdList starts empty and is not
 * packed, so IDs [3, 4] are written as 10 03 10 04 and read back in that order.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataEquipShipLimitInfo")]
    [Serializable]
    public class ConfigDataEquipShipLimitInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private List<int> _ShipIdList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ShipIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> ShipIdList
        {
            get { return _ShipIdList; }
            set { _ShipIdList = value; }
        }
    }
}
