/*
 * One row of the monthly card privilege type table as a protobuf-net contract, with an ID, a
 * description key, an icon path and one integer value.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataMonthlyCardPriviledgeTypeInfo")]
    [Serializable]
    public class ConfigDataMonthlyCardPriviledgeTypeInfo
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

        private string _IconPath;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IconPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconPath
        {
            get { return _IconPath; }
            set { _IconPath = value; }
        }

        private int _Value;
        /// <summary>
        /// Varint integer. A 0 value equals the default and loads back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"Value", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }
}
