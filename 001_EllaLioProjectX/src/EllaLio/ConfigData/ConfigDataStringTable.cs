/*
 * Pairs an integer ID with a ValueStrKey string as a protobuf-net contract under tags 1 and 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataStringTable")]
    [Serializable]
    public class ConfigDataStringTable
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _ValueStrKey;
        /// <summary>
        /// ValueStrKey is optional, so a null value is not written and reads back as null.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ValueStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ValueStrKey
        {
            get { return _ValueStrKey; }
            set { _ValueStrKey = value; }
        }
    }
}
