/*
 * An empty protobuf-net contract; instances serialize to no fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"IslandStarGroupInfoIslandInfoList")]
    [Serializable]
    public class IslandStarGroupInfoIslandInfoList
    {
    }
}
