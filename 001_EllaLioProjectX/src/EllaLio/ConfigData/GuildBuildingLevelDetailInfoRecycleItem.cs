using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GuildBuildingLevelDetailInfoRecycleItem")]
    [Serializable]
    public class GuildBuildingLevelDetailInfoRecycleItem
    {
    }
}
