using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSpaceStation3DInfo")]
    [Serializable]
    public class ConfigDataSpaceStation3DInfo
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

        private int _LeaveStationAreaCenterPoint;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"LeaveStationAreaCenterPoint", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LeaveStationAreaCenterPoint
        {
            get { return _LeaveStationAreaCenterPoint; }
            set { _LeaveStationAreaCenterPoint = value; }
        }

        private double _LeaveStationAreaRadius;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"LeaveStationAreaRadius", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double LeaveStationAreaRadius
        {
            get { return _LeaveStationAreaRadius; }
            set { _LeaveStationAreaRadius = value; }
        }

        private int _LeaveStationDir;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"LeaveStationDir", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LeaveStationDir
        {
            get { return _LeaveStationDir; }
            set { _LeaveStationDir = value; }
        }
    }
}
