using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBStarfieldsInfo")]
    [Serializable]
    public class GDBStarfieldsInfo
    {
        private int _Color;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Color", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Color
        {
            get { return _Color; }
            set { _Color = value; }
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

        private List<EllaLio.ProjectX.Common.GDBLinkInfo> _LinkList = new List<EllaLio.ProjectX.Common.GDBLinkInfo>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"LinkList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.GDBLinkInfo> LinkList
        {
            get { return _LinkList; }
            set { _LinkList = value; }
        }

        private string _LocalizationKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"LocalizationKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string LocalizationKey
        {
            get { return _LocalizationKey; }
            set { _LocalizationKey = value; }
        }

        private string _Name;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"Name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private List<EllaLio.ProjectX.Common.GDBStargroupInfo> _Stargroups = new List<EllaLio.ProjectX.Common.GDBStargroupInfo>();
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"Stargroups", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.GDBStargroupInfo> Stargroups
        {
            get { return _Stargroups; }
            set { _Stargroups = value; }
        }
    }
}
