using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"SceneObject3DInfo")]
    [Serializable]
    public class SceneObject3DInfo
    {
        private string _AssetPath;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"AssetPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string AssetPath
        {
            get { return _AssetPath; }
            set { _AssetPath = value; }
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
