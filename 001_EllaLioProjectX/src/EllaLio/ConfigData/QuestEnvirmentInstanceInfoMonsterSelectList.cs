/*
 * Protobuf-net contract with no members, so it serializes to an empty message.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"QuestEnvirmentInstanceInfoMonsterSelectList")]
    [Serializable]
    public class QuestEnvirmentInstanceInfoMonsterSelectList
    {
    }
}
