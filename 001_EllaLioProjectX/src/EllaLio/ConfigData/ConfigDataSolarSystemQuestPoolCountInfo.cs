/*
 * Holds one row as a protobuf-net contract: a required ID, two float reduce values for currency
 * and experience, and three string keys for description, icon and name. Floats are FixedSize and
 * strings are UTF-8 with a length prefix. Zero floats and null strings are skipped on write and
 * come back as 0 and null.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSolarSystemQuestPoolCountInfo")]
    [Serializable]
    public class ConfigDataSolarSystemQuestPoolCountInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private float _CurrencyReduce;
        /// <summary>
        /// This float under tag 2 and ExpReduce under tag 4 share the same four-byte encoding. The
        /// class applies no bounds to either, so both reach callers exactly as stored.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CurrencyReduce", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float CurrencyReduce
        {
            get { return _CurrencyReduce; }
            set { _CurrencyReduce = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private float _ExpReduce;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ExpReduce", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float ExpReduce
        {
            get { return _ExpReduce; }
            set { _ExpReduce = value; }
        }

        private string _IconResString;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"IconResString", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResString
        {
            get { return _IconResString; }
            set { _IconResString = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }
    }
}
