using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"QuestEnvirmentInstanceInfoCustomStringList")]
    [Serializable]
    public class QuestEnvirmentInstanceInfoCustomStringList
    {
    }
}
