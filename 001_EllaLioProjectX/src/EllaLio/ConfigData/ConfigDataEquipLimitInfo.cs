/*
 * Pairs a required ID with a 64-bit Count for protobuf-net. Both are plain varints, so Count can
 * exceed the int range, 0 is not written, and a negative Count takes ten bytes.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataEquipLimitInfo")]
    [Serializable]
    public class ConfigDataEquipLimitInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private long _Count;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long Count
        {
            get { return _Count; }
            set { _Count = value; }
        }
    }
}
