/*
 * Holds a configuration record that pairs an ID with ContentStrKey and with the
 * CommonFormatStringParamType values kept in ContentFormatStringParamTypeList. The class only
 * stores these values and does not check them against each other.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataPredefineGuildBenefitsInfo")]
    [Serializable]
    public class ConfigDataPredefineGuildBenefitsInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// The list starts empty, so a record read without field 2 yields an empty list rather than
        /// null. protobuf-net adds decoded items to whatever list the getter returns.
        /// </summary>
        private List<CommonFormatStringParamType> _ContentFormatStringParamTypeList = new List<CommonFormatStringParamType>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ContentFormatStringParamTypeList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonFormatStringParamType> ContentFormatStringParamTypeList
        {
            get { return _ContentFormatStringParamTypeList; }
            set { _ContentFormatStringParamTypeList = value; }
        }

        private string _ContentStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ContentStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ContentStrKey
        {
            get { return _ContentStrKey; }
            set { _ContentStrKey = value; }
        }
    }
}
