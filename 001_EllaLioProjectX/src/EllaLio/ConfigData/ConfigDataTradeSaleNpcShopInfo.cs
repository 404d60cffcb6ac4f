/*
 * Pairs a required integer ID with one boolean flag, both plain read-write properties serialized
 * by protobuf-net.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataTradeSaleNpcShopInfo")]
    [Serializable]
    public class ConfigDataTradeSaleNpcShopInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private bool _IsLegal;
        /// <summary>
        /// The bool goes out as varint 0 or 1. False is the default and is not written, so an unset
        /// flag and an explicit false decode alike.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"IsLegal", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsLegal
        {
            get { return _IsLegal; }
            set { _IsLegal = value; }
        }
    }
}
