/*
 * Describes one guild currency log type as a protobuf-net row: a required ID, a DescStrKey, the
 * two enums GuildCurrencyLogFilterType and GuildCurrencyLogType, and the flag IsPayments. The
 * class only stores these values and applies no filtering itself.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildCurrencyLogTypeInfo")]
    [Serializable]
    public class ConfigDataGuildCurrencyLogTypeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        /// <summary>
        /// Both enums are stored as their integer value. A value of 0 is omitted on write and
        /// decodes back to the enum's 0, so each enum's zero value is also what a missing field
        /// yields.
        /// </summary>
        private GuildCurrencyLogFilterType _GuildCurrencyLogFilterType;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"GuildCurrencyLogFilterType", DataFormat = ProtoBuf.DataFormat.Default)]
        public GuildCurrencyLogFilterType GuildCurrencyLogFilterType
        {
            get { return _GuildCurrencyLogFilterType; }
            set { _GuildCurrencyLogFilterType = value; }
        }

        private GuildCurrencyLogType _GuildCurrencyLogType;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"GuildCurrencyLogType", DataFormat = ProtoBuf.DataFormat.Default)]
        public GuildCurrencyLogType GuildCurrencyLogType
        {
            get { return _GuildCurrencyLogType; }
            set { _GuildCurrencyLogType = value; }
        }

        private bool _IsPayments;
        /// <summary>
        /// false is the implicit default and is not written, so a row read without tag 5 has
        /// IsPayments false.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"IsPayments", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsPayments
        {
            get { return _IsPayments; }
            set { _IsPayments = value; }
        }
    }
}
