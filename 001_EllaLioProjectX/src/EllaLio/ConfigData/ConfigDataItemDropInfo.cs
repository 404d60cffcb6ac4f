/*
 * Holds one configuration row that attaches a list of ItemDropInfoUIShowItemList entries to an
 * integer ID, serialized by protobuf-net.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataItemDropInfo")]
    [Serializable]
    public class ConfigDataItemDropInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Created empty, so a row with no entries gives an empty list rather than null; each entry
        /// is written as a separate field 2 message.
        /// </summary>
        private List<ItemDropInfoUIShowItemList> _UIShowItemList = new List<ItemDropInfoUIShowItemList>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"UIShowItemList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ItemDropInfoUIShowItemList> UIShowItemList
        {
            get { return _UIShowItemList; }
            set { _UIShowItemList = value; }
        }
    }
}
