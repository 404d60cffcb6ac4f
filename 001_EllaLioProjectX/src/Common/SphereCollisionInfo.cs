/*
 * A collision sphere, a center point and a float radius, as a protobuf-net contract: each property
 * is a plain get and set over its backing field, Center is member 1 in the default encoding and
 * Radius is member 2 as a fixed-size value.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"SphereCollisionInfo")]
    [Serializable]
    public class SphereCollisionInfo
    {
        private EllaLio.ProjectX.Common.PVector3D _Center;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Center", DataFormat = ProtoBuf.DataFormat.Default)]
        public EllaLio.ProjectX.Common.PVector3D Center
        {
            get { return _Center; }
            set { _Center = value; }
        }

        private float _Radius;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Radius", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Radius
        {
            get { return _Radius; }
            set { _Radius = value; }
        }
    }
}
