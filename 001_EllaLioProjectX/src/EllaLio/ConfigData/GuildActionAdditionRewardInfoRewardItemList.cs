/*
 * An empty protobuf-net contract: no members, so it writes and reads no fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GuildActionAdditionRewardInfoRewardItemList")]
    [Serializable]
    public class GuildActionAdditionRewardInfoRewardItemList
    {
    }
}
