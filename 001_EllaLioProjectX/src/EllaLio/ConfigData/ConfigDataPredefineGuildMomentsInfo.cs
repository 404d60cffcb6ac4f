/*
 * Holds a configuration record with the required ID and two pairs of a string and a parameter
 * list: a Brief pair in fields 2 and 3 and a Content pair in fields 4 and 5. Nothing here ties a
 * list's length to its string.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataPredefineGuildMomentsInfo")]
    [Serializable]
    public class ConfigDataPredefineGuildMomentsInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Begins as an empty list, so a missing field 2 gives zero entries instead of null.
        /// protobuf-net appends decoded values into this same instance.
        /// </summary>
        private List<CommonFormatStringParamType> _BriefFormatStringParamTypeList = new List<CommonFormatStringParamType>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BriefFormatStringParamTypeList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonFormatStringParamType> BriefFormatStringParamTypeList
        {
            get { return _BriefFormatStringParamTypeList; }
            set { _BriefFormatStringParamTypeList = value; }
        }

        private string _BriefStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"BriefStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string BriefStrKey
        {
            get { return _BriefStrKey; }
            set { _BriefStrKey = value; }
        }

        /// <summary>
        /// Same layout as the Brief list but under field 4. Swapping the field numbers of the two
        /// lists would make existing data load into the wrong property.
        /// </summary>
        private List<CommonFormatStringParamType> _ContentFormatStringParamTypeList = new List<CommonFormatStringParamType>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ContentFormatStringParamTypeList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonFormatStringParamType> ContentFormatStringParamTypeList
        {
            get { return _ContentFormatStringParamTypeList; }
            set { _ContentFormatStringParamTypeList = value; }
        }

        private string _ContentStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"ContentStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ContentStrKey
        {
            get { return _ContentStrKey; }
            set { _ContentStrKey = value; }
        }
    }
}
