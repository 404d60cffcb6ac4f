/*
 * Holds one configuration row pairing an integer ID with a list of integers named CharRangeList,
 * serialized by protobuf-net.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataInputTypeInfo")]
    [Serializable]
    public class ConfigDataInputTypeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Starts empty; each integer is written as its own unpacked field 2 varint.
        /// </summary>
        private List<int> _CharRangeList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CharRangeList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> CharRangeList
        {
            get { return _CharRangeList; }
            set { _CharRangeList = value; }
        }
    }
}
