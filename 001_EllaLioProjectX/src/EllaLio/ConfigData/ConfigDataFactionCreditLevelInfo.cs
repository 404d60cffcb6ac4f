/*
 * Defines one faction credit level row for protobuf-net: a FactionCreditLevel enum value, a
 * MinValue to MaxValue span and a name key. The class does not check that MinValue is at most
 * MaxValue, or that the spans of different rows do not overlap, so both depend on the data alone.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataFactionCreditLevelInfo")]
    [Serializable]
    public class ConfigDataFactionCreditLevelInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private FactionCreditLevel _FactionCreditLevel;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"FactionCreditLevel", DataFormat = ProtoBuf.DataFormat.Default)]
        public FactionCreditLevel FactionCreditLevel
        {
            get { return _FactionCreditLevel; }
            set { _FactionCreditLevel = value; }
        }

        /// <summary>
        /// MaxValue comes before MinValue in tag order because tags follow the alphabetical order
        /// of the names. Both are varints, and a negative bound takes ten bytes.
        /// </summary>
        private int _MaxValue;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"MaxValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int MaxValue
        {
            get { return _MaxValue; }
            set { _MaxValue = value; }
        }

        private int _MinValue;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"MinValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int MinValue
        {
            get { return _MinValue; }
            set { _MinValue = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }
    }
}
