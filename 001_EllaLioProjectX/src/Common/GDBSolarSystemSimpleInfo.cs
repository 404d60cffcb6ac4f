using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBSolarSystemSimpleInfo")]
    [Serializable]
    public class GDBSolarSystemSimpleInfo
    {
        private int _EditorChannelInfo;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"EditorChannelInfo", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int EditorChannelInfo
        {
            get { return _EditorChannelInfo; }
            set { _EditorChannelInfo = value; }
        }

        private float _GLocationX;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"GLocationX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float GLocationX
        {
            get { return _GLocationX; }
            set { _GLocationX = value; }
        }

        private float _GLocationZ;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"GLocationZ", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float GLocationZ
        {
            get { return _GLocationZ; }
            set { _GLocationZ = value; }
        }

        private int _Id;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private bool _IsHide;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"IsHide", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsHide
        {
            get { return _IsHide; }
            set { _IsHide = value; }
        }

        private bool _IsNeedLocalization;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"IsNeedLocalization", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsNeedLocalization
        {
            get { return _IsNeedLocalization; }
            set { _IsNeedLocalization = value; }
        }

        private string _LocalizationKey;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"LocalizationKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string LocalizationKey
        {
            get { return _LocalizationKey; }
            set { _LocalizationKey = value; }
        }

        private string _Name;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"Name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private int _OwnerStarfieldId;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"OwnerStarfieldId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int OwnerStarfieldId
        {
            get { return _OwnerStarfieldId; }
            set { _OwnerStarfieldId = value; }
        }

        private int _SolarsystemType;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"SolarsystemType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SolarsystemType
        {
            get { return _SolarsystemType; }
            set { _SolarsystemType = value; }
        }

        private List<IdWeightInfo> _SpecialMineralList = new List<IdWeightInfo>();
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"SpecialMineralList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<IdWeightInfo> SpecialMineralList
        {
            get { return _SpecialMineralList; }
            set { _SpecialMineralList = value; }
        }
    }
}
