using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"QuestEnvirmentInstanceInfoNpcList")]
    [Serializable]
    public class QuestEnvirmentInstanceInfoNpcList
    {
    }
}
