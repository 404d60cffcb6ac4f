using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GEBrushInfoGradualLegendColorElementList")]
    [Serializable]
    public class GEBrushInfoGradualLegendColorElementList
    {
    }
}
