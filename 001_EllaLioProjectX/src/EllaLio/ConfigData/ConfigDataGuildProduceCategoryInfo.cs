/*
 * Holds one configuration row tying an integer ID to a NameStrKey string, written by protobuf-net
 * as fields 1 and 2; only field 1 is required, so a row without a key reads back with NameStrKey
 * null.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildProduceCategoryInfo")]
    [Serializable]
    public class ConfigDataGuildProduceCategoryInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }
    }
}
