using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"NpcInteractionTemplateOnceEffectInfo")]
    [Serializable]
    public class NpcInteractionTemplateOnceEffectInfo
    {
    }
}
