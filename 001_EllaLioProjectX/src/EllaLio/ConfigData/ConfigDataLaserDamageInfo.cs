/*
 * One row of laser damage settings as a protobuf-net contract: two float multipliers and three
 * unsigned times, each a plain property over its backing field. Tags 1 to 6 fix where each value
 * sits in the serialized data, so renumbering or reusing a tag breaks rows that are already
 * stored.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataLaserDamageInfo")]
    [Serializable]
    public class ConfigDataLaserDamageInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private float _LaserStep1DamageMulti;
        /// <summary>
        /// Four-byte fixed encoding, kept as single precision. A multiplier of 0 equals the field
        /// default and loads back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"LaserStep1DamageMulti", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float LaserStep1DamageMulti
        {
            get { return _LaserStep1DamageMulti; }
            set { _LaserStep1DamageMulti = value; }
        }

        private uint _LaserStep1Time;
        /// <summary>
        /// Unsigned varint: 100 takes one byte, 300 takes two (0xAC 0x02), and values cannot be
        /// negative.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"LaserStep1Time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint LaserStep1Time
        {
            get { return _LaserStep1Time; }
            set { _LaserStep1Time = value; }
        }

        private uint _LaserStep2Time;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"LaserStep2Time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint LaserStep2Time
        {
            get { return _LaserStep2Time; }
            set { _LaserStep2Time = value; }
        }

        private float _LaserStep3DamageMulti;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"LaserStep3DamageMulti", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float LaserStep3DamageMulti
        {
            get { return _LaserStep3DamageMulti; }
            set { _LaserStep3DamageMulti = value; }
        }

        private uint _LaserStep3Time;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"LaserStep3Time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint LaserStep3Time
        {
            get { return _LaserStep3Time; }
            set { _LaserStep3Time = value; }
        }
    }
}
