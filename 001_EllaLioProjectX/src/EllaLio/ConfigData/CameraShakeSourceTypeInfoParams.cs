using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// A parameter of a camera shake source: how strongly it shakes.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"CameraShakeSourceTypeInfoParams")]
    [Serializable]
    public class CameraShakeSourceTypeInfoParams
    {
        private float _Disturb;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Disturb", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Disturb
        {
            get { return _Disturb; }
            set { _Disturb = value; }
        }
    }
}
