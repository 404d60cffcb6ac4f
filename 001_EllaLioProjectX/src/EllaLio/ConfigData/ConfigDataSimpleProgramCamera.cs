/*
 * Stores one camera setup row as a protobuf-net contract: a required ID, two bool flags, an enum
 * for the platform's initial position type, and five floats for rotation speed, Z offset, two axis
 * angles and lifetime. Every float is marked FixedSize, so each one takes four bytes on the wire
 * whatever its value. Values left at 0 or false are skipped when written and come back as those
 * defaults when read.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSimpleProgramCamera")]
    [Serializable]
    public class ConfigDataSimpleProgramCamera
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private bool _AutoRotation;
        /// <summary>
        /// Bools are written as varints of 0 or 1, and false is omitted, so a row that never sets
        /// AutoRotation reads back the same as one that sets it to false.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AutoRotation", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool AutoRotation
        {
            get { return _AutoRotation; }
            set { _AutoRotation = value; }
        }

        private float _AutoRotationSpeed;
        /// <summary>
        /// A FixedSize float uses wire type 5. The key is (3 &lt;&lt; 3) | 5 = 29 in one byte,
        /// followed by four little-endian bytes of the IEEE value, so 1.5 and 1000.25 both cost
        /// five bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"AutoRotationSpeed", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float AutoRotationSpeed
        {
            get { return _AutoRotationSpeed; }
            set { _AutoRotationSpeed = value; }
        }

        private CameraPlatformInitPosType _CameraPlatformInitPosType;
        /// <summary>
        /// The enum is stored as a varint of its numeric value. A value of 0 is skipped on write,
        /// and a row without tag 4 reads back as (CameraPlatformInitPosType)0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"CameraPlatformInitPosType", DataFormat = ProtoBuf.DataFormat.Default)]
        public CameraPlatformInitPosType CameraPlatformInitPosType
        {
            get { return _CameraPlatformInitPosType; }
            set { _CameraPlatformInitPosType = value; }
        }

        private float _InitOffsetZ;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"InitOffsetZ", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float InitOffsetZ
        {
            get { return _InitOffsetZ; }
            set { _InitOffsetZ = value; }
        }

        private float _InitRotateAngelForAxisX;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"InitRotateAngelForAxisX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float InitRotateAngelForAxisX
        {
            get { return _InitRotateAngelForAxisX; }
            set { _InitRotateAngelForAxisX = value; }
        }

        private float _InitRotateAngelForAxisY;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"InitRotateAngelForAxisY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float InitRotateAngelForAxisY
        {
            get { return _InitRotateAngelForAxisY; }
            set { _InitRotateAngelForAxisY = value; }
        }

        private float _LifeTime;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"LifeTime", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float LifeTime
        {
            get { return _LifeTime; }
            set { _LifeTime = value; }
        }

        private bool _UseUIMask;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"UseUIMask", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool UseUIMask
        {
            get { return _UseUIMask; }
            set { _UseUIMask = value; }
        }
    }
}
