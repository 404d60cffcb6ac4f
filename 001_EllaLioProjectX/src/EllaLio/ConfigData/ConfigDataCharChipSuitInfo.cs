/*
 * Defines a protobuf-net record with a required int ID, a list of int buf IDs and a NameStrKey
 * string, each property only reading or writing its field.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataCharChipSuitInfo")]
    [Serializable]
    public class ConfigDataCharChipSuitInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Starts empty. Each int is its own tag 2 varint entry, duplicates are kept, and the order
        /// matches the data.
        /// </summary>
        private List<int> _BufIdList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BufIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> BufIdList
        {
            get { return _BufIdList; }
            set { _BufIdList = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }
    }
}
