/*
 * Holds one configuration row pairing an integer ID with a DependLevel integer, serialized by
 * protobuf-net; DependLevel is not required, so a row that omits it reads back with DependLevel 0.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataHangerUnlockInfo")]
    [Serializable]
    public class ConfigDataHangerUnlockInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _DependLevel;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DependLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DependLevel
        {
            get { return _DependLevel; }
            set { _DependLevel = value; }
        }
    }
}
