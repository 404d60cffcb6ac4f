using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataPropertiesInfo")]
    [Serializable]
    public class ConfigDataPropertiesInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _Algorithm;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Algorithm", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Algorithm
        {
            get { return _Algorithm; }
            set { _Algorithm = value; }
        }

        private int _Group;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Group", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Group
        {
            get { return _Group; }
            set { _Group = value; }
        }

        private bool _IsNegative;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"IsNegative", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsNegative
        {
            get { return _IsNegative; }
            set { _IsNegative = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private PropertyViewType _ViewType;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"ViewType", DataFormat = ProtoBuf.DataFormat.Default)]
        public PropertyViewType ViewType
        {
            get { return _ViewType; }
            set { _ViewType = value; }
        }

        private bool _Visiable;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"Visiable", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool Visiable
        {
            get { return _Visiable; }
            set { _Visiable = value; }
        }
    }
}
