/*
 * Holds one configuration row tying an integer ID to a TempleteCategory enum value and a
 * NameStrKey string, serialized by protobuf-net as fields 1 to 3.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildProduceTypeInfo")]
    [Serializable]
    public class ConfigDataGuildProduceTypeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// This is the only enum member in these rows marked TwosComplement, which protobuf-net
        /// writes as a varint of the underlying value; the other enum members use the Default
        /// format.
        /// </summary>
        private TempleteCategory _Category;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Category", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public TempleteCategory Category
        {
            get { return _Category; }
            set { _Category = value; }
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
