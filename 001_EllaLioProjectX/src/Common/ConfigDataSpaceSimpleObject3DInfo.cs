using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSpaceSimpleObject3DInfo")]
    [Serializable]
    public class ConfigDataSpaceSimpleObject3DInfo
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
    }
}
