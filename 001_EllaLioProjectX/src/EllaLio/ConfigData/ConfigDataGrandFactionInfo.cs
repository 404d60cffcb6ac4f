/*
 * Describes one grand faction as a protobuf-net row: a required ID followed by four strings,
 * AbbreviateNameStrKey, DescStrKey, Icon and NameStrKey, under tags 2 to 5. Properties only store
 * and return their values, and any string left null is not serialized.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGrandFactionInfo")]
    [Serializable]
    public class ConfigDataGrandFactionInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _AbbreviateNameStrKey;
        /// <summary>
        /// Tags 2 to 5 follow the alphabetical order of the property names, as in the other classes
        /// here. A new column must take an unused tag rather than shift these, or older data
        /// decodes into the wrong properties.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AbbreviateNameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string AbbreviateNameStrKey
        {
            get { return _AbbreviateNameStrKey; }
            set { _AbbreviateNameStrKey = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private string _Icon;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"Icon", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Icon
        {
            get { return _Icon; }
            set { _Icon = value; }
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
