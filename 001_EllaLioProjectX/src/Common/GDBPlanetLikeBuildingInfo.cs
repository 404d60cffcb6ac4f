using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBPlanetLikeBuildingInfo")]
    [Serializable]
    public class GDBPlanetLikeBuildingInfo
    {
        private int _ArtResourcesId;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"ArtResourcesId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ArtResourcesId
        {
            get { return _ArtResourcesId; }
            set { _ArtResourcesId = value; }
        }

        private int _Id;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private bool _IsNeedLocalization;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IsNeedLocalization", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsNeedLocalization
        {
            get { return _IsNeedLocalization; }
            set { _IsNeedLocalization = value; }
        }

        private string _LocalizationKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"LocalizationKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string LocalizationKey
        {
            get { return _LocalizationKey; }
            set { _LocalizationKey = value; }
        }

        private string _Name;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"Name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private float _Radius;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"Radius", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Radius
        {
            get { return _Radius; }
            set { _Radius = value; }
        }
    }
}
