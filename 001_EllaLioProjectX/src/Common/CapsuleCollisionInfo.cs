/*
 * A capsule shape that protobuf-net can serialize: the segment from PointA to PointB, widened by
 * Radius. The numbers 1 to 3 in the ProtoMember attributes are the field tags on the wire, so
 * changing them breaks data already encoded.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"CapsuleCollisionInfo")]
    [Serializable]
    public class CapsuleCollisionInfo
    {
        private EllaLio.ProjectX.Common.PVector3D _PointA;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"PointA", DataFormat = ProtoBuf.DataFormat.Default)]
        public EllaLio.ProjectX.Common.PVector3D PointA
        {
            get { return _PointA; }
            set { _PointA = value; }
        }

        private EllaLio.ProjectX.Common.PVector3D _PointB;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"PointB", DataFormat = ProtoBuf.DataFormat.Default)]
        public EllaLio.ProjectX.Common.PVector3D PointB
        {
            get { return _PointB; }
            set { _PointB = value; }
        }

        private float _Radius;
        /// <summary>
        /// FixedSize writes Radius as a fixed four-byte value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Radius", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Radius
        {
            get { return _Radius; }
            set { _Radius = value; }
        }
    }
}
