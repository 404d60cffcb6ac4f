/*
 * Holds one wormhole pool row for protobuf-net: a single required integer ID, written as field 1
 * even when it is 0.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataWormholePoolInfo")]
    [Serializable]
    public class ConfigDataWormholePoolInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
    }
}
