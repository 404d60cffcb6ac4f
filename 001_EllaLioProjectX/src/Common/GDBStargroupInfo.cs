/*
 * Holds one star group for protobuf-net: a float X/Z position, id, name, localization fields, a
 * star-map hide flag and the solar-system summaries it contains. It sits between
 * GDBStarfieldsInfo, whose Stargroups list holds it, and GDBSolarSystemSimpleInfo, whose entries
 * fill its SolarSystems, so a group is read and written together with all its systems.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBStargroupInfo")]
    [Serializable]
    public class GDBStargroupInfo
    {
        /// <summary>
        /// Floats with FixedSize take four bytes each, the same layout as a solar system's
        /// GLocationX and GLocationZ but not the int position of a starfield summary.
        /// </summary>
        private float _GLocationX;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"GLocationX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float GLocationX
        {
            get { return _GLocationX; }
            set { _GLocationX = value; }
        }

        private float _GLocationZ;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"GLocationZ", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float GLocationZ
        {
            get { return _GLocationZ; }
            set { _GLocationZ = value; }
        }

        private int _Id;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private bool _IsHideInStarMap;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"IsHideInStarMap", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsHideInStarMap
        {
            get { return _IsHideInStarMap; }
            set { _IsHideInStarMap = value; }
        }

        private bool _IsNeedLocalization;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"IsNeedLocalization", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsNeedLocalization
        {
            get { return _IsNeedLocalization; }
            set { _IsNeedLocalization = value; }
        }

        private string _LocalizationKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"LocalizationKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string LocalizationKey
        {
            get { return _LocalizationKey; }
            set { _LocalizationKey = value; }
        }

        private string _Name;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"Name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Starts as an empty list; protobuf-net adds each summary read under tag 8 to it, so a
        /// group with no systems reads back empty rather than null.
        /// </summary>
        private List<EllaLio.ProjectX.Common.GDBSolarSystemSimpleInfo> _SolarSystems = new List<EllaLio.ProjectX.Common.GDBSolarSystemSimpleInfo>();
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"SolarSystems", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.GDBSolarSystemSimpleInfo> SolarSystems
        {
            get { return _SolarSystems; }
            set { _SolarSystems = value; }
        }
    }
}
