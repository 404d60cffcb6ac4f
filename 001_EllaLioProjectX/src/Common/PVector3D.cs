/*
 * A 3D point or vector as three floats, X, Y and Z, which protobuf-net writes under field numbers
 * 1, 2 and 3.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"PVector3D")]
    [Serializable]
    public class PVector3D
    {
        private float _X;
        /// <summary>
        /// FixedSize writes each float as four bytes on the wire whatever its value; Y and Z below
        /// use the same format.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"X", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float X
        {
            get { return _X; }
            set { _X = value; }
        }

        private float _Y;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Y", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Y
        {
            get { return _Y; }
            set { _Y = value; }
        }

        private float _Z;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Z", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Z
        {
            get { return _Z; }
            set { _Z = value; }
        }
    }
}
