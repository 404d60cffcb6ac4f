/*
 * Stores a value as a string under an integer ID, serialized by protobuf-net with tags 1 and 2.
 * Any numeric or other typed reading of Value is left to the caller, since no parsing happens
 * here.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGEConfigableConst")]
    [Serializable]
    public class ConfigDataGEConfigableConst
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _Value;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Value", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }
}
