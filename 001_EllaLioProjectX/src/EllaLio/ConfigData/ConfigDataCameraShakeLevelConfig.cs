/*
 * Defines a protobuf-net record with a required int ID, two floats, Disturb and LifeTime, and an
 * IncludeZ flag. Each property is a plain field pass-through.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataCameraShakeLevelConfig")]
    [Serializable]
    public class ConfigDataCameraShakeLevelConfig
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Both floats use the fixed 32-bit encoding. Nothing here bounds them, so a negative or
        /// zero value is stored as given.
        /// </summary>
        private float _Disturb;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Disturb", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Disturb
        {
            get { return _Disturb; }
            set { _Disturb = value; }
        }

        /// <summary>
        /// IncludeZ defaults to false and is omitted when false.
        /// </summary>
        private bool _IncludeZ;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IncludeZ", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IncludeZ
        {
            get { return _IncludeZ; }
            set { _IncludeZ = value; }
        }

        private float _LifeTime;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"LifeTime", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float LifeTime
        {
            get { return _LifeTime; }
            set { _LifeTime = value; }
        }
    }
}
