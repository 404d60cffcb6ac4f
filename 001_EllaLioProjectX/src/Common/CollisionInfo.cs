/*
 * Describes an object's collision shape for protobuf and binary serialization as capsule and
 * sphere lists plus a largest radius, with wire field numbers 1 to 3.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"CollisionInfo")]
    [Serializable]
    public class CollisionInfo
    {
        /// <summary>
        /// A new instance starts with an empty list rather than null, though the setter can replace
        /// it with anything, null included.
        /// </summary>
        private List<EllaLio.ProjectX.Common.CapsuleCollisionInfo> _CapsuleCollisions = new List<EllaLio.ProjectX.Common.CapsuleCollisionInfo>();
        /// <summary>
        /// Field numbers identify members on the wire, so renumbering breaks reading previously
        /// serialized data.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"CapsuleCollisions", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.CapsuleCollisionInfo> CapsuleCollisions
        {
            get { return _CapsuleCollisions; }
            set { _CapsuleCollisions = value; }
        }

        private float _RadiusMax;
        /// <summary>
        /// FixedSize writes the float as a fixed four-byte value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"RadiusMax", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float RadiusMax
        {
            get { return _RadiusMax; }
            set { _RadiusMax = value; }
        }

        private List<EllaLio.ProjectX.Common.SphereCollisionInfo> _SphereCollisions = new List<EllaLio.ProjectX.Common.SphereCollisionInfo>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"SphereCollisions", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.SphereCollisionInfo> SphereCollisions
        {
            get { return _SphereCollisions; }
            set { _SphereCollisions = value; }
        }
    }
}
