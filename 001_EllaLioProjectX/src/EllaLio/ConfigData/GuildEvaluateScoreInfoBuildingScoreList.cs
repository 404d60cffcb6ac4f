/*
 * An empty protobuf-net contract with no members, so it writes no fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GuildEvaluateScoreInfoBuildingScoreList")]
    [Serializable]
    public class GuildEvaluateScoreInfoBuildingScoreList
    {
    }
}
