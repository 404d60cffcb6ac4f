using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBStargateInfo")]
    [Serializable]
    public class GDBStargateInfo
    {
        private int _ConfTempleteId;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"ConfTempleteId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ConfTempleteId
        {
            get { return _ConfTempleteId; }
            set { _ConfTempleteId = value; }
        }

        private int _DestSolarSystemId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DestSolarSystemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DestSolarSystemId
        {
            get { return _DestSolarSystemId; }
            set { _DestSolarSystemId = value; }
        }

        private int _Id;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private double _LocationX;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"LocationX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double LocationX
        {
            get { return _LocationX; }
            set { _LocationX = value; }
        }

        private double _LocationY;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"LocationY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double LocationY
        {
            get { return _LocationY; }
            set { _LocationY = value; }
        }

        private double _LocationZ;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"LocationZ", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double LocationZ
        {
            get { return _LocationZ; }
            set { _LocationZ = value; }
        }

        private double _RotationX;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"RotationX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double RotationX
        {
            get { return _RotationX; }
            set { _RotationX = value; }
        }

        private double _RotationY;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"RotationY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double RotationY
        {
            get { return _RotationY; }
            set { _RotationY = value; }
        }
    }
}
