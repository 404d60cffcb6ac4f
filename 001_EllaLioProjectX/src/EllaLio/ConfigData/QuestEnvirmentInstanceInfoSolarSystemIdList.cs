using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"QuestEnvirmentInstanceInfoSolarSystemIdList")]
    [Serializable]
    public class QuestEnvirmentInstanceInfoSolarSystemIdList
    {
    }
}
