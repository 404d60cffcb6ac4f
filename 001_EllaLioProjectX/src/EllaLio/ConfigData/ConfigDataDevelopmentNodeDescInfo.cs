using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataDevelopmentNodeDescInfo")]
    [Serializable]
    public class ConfigDataDevelopmentNodeDescInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _BgIcon;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BgIcon", DataFormat = ProtoBuf.DataFormat.Default)]
        public string BgIcon
        {
            get { return _BgIcon; }
            set { _BgIcon = value; }
        }

        private int _Children;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Children", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Children
        {
            get { return _Children; }
            set { _Children = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private DevelopmentNodeIndex _Index;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"Index", DataFormat = ProtoBuf.DataFormat.Default)]
        public DevelopmentNodeIndex Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        private bool _IsActivated;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"IsActivated", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsActivated
        {
            get { return _IsActivated; }
            set { _IsActivated = value; }
        }

        private string _NameIcon;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"NameIcon", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameIcon
        {
            get { return _NameIcon; }
            set { _NameIcon = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private int _NodeType;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"NodeType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NodeType
        {
            get { return _NodeType; }
            set { _NodeType = value; }
        }
    }
}
