using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GEBrushInfoBrushColorElementList")]
    [Serializable]
    public class GEBrushInfoBrushColorElementList
    {
    }
}
