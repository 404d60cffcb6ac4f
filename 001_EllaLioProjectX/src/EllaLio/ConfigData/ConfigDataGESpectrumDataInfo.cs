/*
 * Maps an ID to a list of integers, SunColor, serialized by protobuf-net as tags 1 and 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGESpectrumDataInfo")]
    [Serializable]
    public class ConfigDataGESpectrumDataInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// The list starts empty and is appended to on read. Nothing here fixes how many elements
        /// it holds or their range, and each element is written as its own tagged varint.
        /// </summary>
        private List<int> _SunColor = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"SunColor", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> SunColor
        {
            get { return _SunColor; }
            set { _SunColor = value; }
        }
    }
}
