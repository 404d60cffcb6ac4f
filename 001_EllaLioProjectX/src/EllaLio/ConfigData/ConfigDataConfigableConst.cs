/*
 * A protobuf-net row pairing a required int ID with an int Value, a plain key-and-number record.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataConfigableConst")]
    [Serializable]
    public class ConfigDataConfigableConst
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _Value;
        /// <summary>
        /// Value is not required, so a Value of 0 may be left off the wire, and it reads back as 0
        /// either way.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Value", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }
}
