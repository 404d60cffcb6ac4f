/*
 * Stores an ID, a BelongSpectrumID integer and a SubSpectrumName string under protobuf-net tags 1
 * to 3.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGESubSpectrumDataInfo")]
    [Serializable]
    public class ConfigDataGESubSpectrumDataInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _BelongSpectrumID;
        /// <summary>
        /// BelongSpectrumID is a plain int, and nothing here checks that it matches the ID of any
        /// other row. A value of 0 is not written and reads back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BelongSpectrumID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BelongSpectrumID
        {
            get { return _BelongSpectrumID; }
            set { _BelongSpectrumID = value; }
        }

        private string _SubSpectrumName;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"SubSpectrumName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string SubSpectrumName
        {
            get { return _SubSpectrumName; }
            set { _SubSpectrumName = value; }
        }
    }
}
