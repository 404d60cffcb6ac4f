/*
 * Holds an asteroid belt's orbit radius and width, the two values
 * GDBSolarSystemInfo.AsteroidBeltInfo nests for a solar system. Both are doubles that protobuf-net
 * writes under tags 1 and 2 as fixed eight-byte values, and the setters accept any double, whether
 * zero, negative or NaN, without a check.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBAsteroidBeltInfo")]
    [Serializable]
    public class GDBAsteroidBeltInfo
    {
        private double _OrbitRadius;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"OrbitRadius", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double OrbitRadius
        {
            get { return _OrbitRadius; }
            set { _OrbitRadius = value; }
        }

        private double _Width;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Width", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double Width
        {
            get { return _Width; }
            set { _Width = value; }
        }
    }
}
