using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildPropertiesInfo")]
    [Serializable]
    public class ConfigDataGuildPropertiesInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private uint _Group;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Group", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint Group
        {
            get { return _Group; }
            set { _Group = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private PropertyViewType _ViewType;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ViewType", DataFormat = ProtoBuf.DataFormat.Default)]
        public PropertyViewType ViewType
        {
            get { return _ViewType; }
            set { _ViewType = value; }
        }
    }
}
