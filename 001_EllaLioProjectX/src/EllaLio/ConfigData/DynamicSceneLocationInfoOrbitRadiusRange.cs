using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"DynamicSceneLocationInfoOrbitRadiusRange")]
    [Serializable]
    public class DynamicSceneLocationInfoOrbitRadiusRange
    {
    }
}
