using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"NpcInteractionTemplateContinuousEffectInfo")]
    [Serializable]
    public class NpcInteractionTemplateContinuousEffectInfo
    {
    }
}
