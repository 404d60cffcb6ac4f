/*
 * A protobuf-net row holding a required ID and three float resist values, one each for electric,
 * heat and kinetic, on tags 2 to 4.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataDamageResistInfo")]
    [Serializable]
    public class ConfigDataDamageResistInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private float _Resist2Electric;
        /// <summary>
        /// Each float is written in fixed four-byte form. Nothing here clamps the values to a range
        /// such as 0 to 1, so stored values pass through unchanged.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Resist2Electric", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Resist2Electric
        {
            get { return _Resist2Electric; }
            set { _Resist2Electric = value; }
        }

        private float _Resist2Heat;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Resist2Heat", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Resist2Heat
        {
            get { return _Resist2Heat; }
            set { _Resist2Heat = value; }
        }

        private float _Resist2Kinetic;
        /// <summary>
        /// Tags follow alphabetical order, which puts Kinetic last at tag 4.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"Resist2Kinetic", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Resist2Kinetic
        {
            get { return _Resist2Kinetic; }
            set { _Resist2Kinetic = value; }
        }
    }
}
