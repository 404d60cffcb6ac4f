using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GEPlanetDataInfoDisplayOnStarMapOrbitSpace")]
    [Serializable]
    public class GEPlanetDataInfoDisplayOnStarMapOrbitSpace
    {
    }
}
