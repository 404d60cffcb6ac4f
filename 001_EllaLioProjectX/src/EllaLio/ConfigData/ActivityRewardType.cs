using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// The kind of reward an activity row lists (ActivityRewardInfo.RewardType); for Currency, P1
    /// is the currency's config id. No data gives the numbers: they are chosen in the order the
    /// activity list shows the rewards, from 1, so that an unset field (0) is Invalid.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"ActivityRewardType")]
    public enum ActivityRewardType
    {
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityRewardType_Invalid", Value = 0)]
        ActivityRewardType_Invalid = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityRewardType_Exp", Value = 1)]
        ActivityRewardType_Exp = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityRewardType_Mineral", Value = 2)]
        ActivityRewardType_Mineral = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityRewardType_Currency", Value = 3)]
        ActivityRewardType_Currency = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityRewardType_CrackBox", Value = 4)]
        ActivityRewardType_CrackBox = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityRewardType_InformationPoint", Value = 5)]
        ActivityRewardType_InformationPoint = 5,
    }
}
