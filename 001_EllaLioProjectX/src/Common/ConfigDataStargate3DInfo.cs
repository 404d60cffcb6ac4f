using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataStargate3DInfo")]
    [Serializable]
    public class ConfigDataStargate3DInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _Collision;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Collision", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Collision
        {
            get { return _Collision; }
            set { _Collision = value; }
        }

        private int _LeaveStargateAreaCenterPoint;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"LeaveStargateAreaCenterPoint", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LeaveStargateAreaCenterPoint
        {
            get { return _LeaveStargateAreaCenterPoint; }
            set { _LeaveStargateAreaCenterPoint = value; }
        }

        private double _LeaveStargateAreaRadius;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"LeaveStargateAreaRadius", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double LeaveStargateAreaRadius
        {
            get { return _LeaveStargateAreaRadius; }
            set { _LeaveStargateAreaRadius = value; }
        }

        private int _LeaveStargateDir;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"LeaveStargateDir", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LeaveStargateDir
        {
            get { return _LeaveStargateDir; }
            set { _LeaveStargateDir = value; }
        }
    }
}
