/*
 * Pairs an ID with a list of DynamicSceneLocationInfoOrbitRadiusRange entries for protobuf-net.
 * The list starts empty, each entry is a separate length-delimited record under tag 2, and order
 * is kept as written.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataDynamicSceneLocationInfo")]
    [Serializable]
    public class ConfigDataDynamicSceneLocationInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private List<DynamicSceneLocationInfoOrbitRadiusRange> _OrbitRadiusRange = new List<DynamicSceneLocationInfoOrbitRadiusRange>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"OrbitRadiusRange", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<DynamicSceneLocationInfoOrbitRadiusRange> OrbitRadiusRange
        {
            get { return _OrbitRadiusRange; }
            set { _OrbitRadiusRange = value; }
        }
    }
}
