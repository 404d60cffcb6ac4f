/*
 * Describes one row of the GuildFlagShipOptLog table as a protobuf-net contract. It holds a
 * required ID, name and description string keys, and a list of CommonFormatStringParamType values
 * under tag 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildFlagShipOptLogInfo")]
    [Serializable]
    public class ConfigDataGuildFlagShipOptLogInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Written as one enum integer per element, in order. The class does not check the list
        /// against any format string, so its length and order hold only as stored.
        /// </summary>
        private List<CommonFormatStringParamType> _ContentFormatStringParamTypeList = new List<CommonFormatStringParamType>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ContentFormatStringParamTypeList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonFormatStringParamType> ContentFormatStringParamTypeList
        {
            get { return _ContentFormatStringParamTypeList; }
            set { _ContentFormatStringParamTypeList = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }
    }
}
