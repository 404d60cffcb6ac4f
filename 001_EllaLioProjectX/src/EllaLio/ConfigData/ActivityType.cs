/*
 * Lists the kinds of activity as a protobuf-net enum numbered 0 to 15. The wire carries the Value
 * numbers, so renumbering a member breaks data already stored or sent. Renaming a member leaves
 * the encoded data unchanged.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ActivityType")]
    public enum ActivityType
    {
        /// <summary>
        /// 0 is the protobuf default, so a missing or unset field reads back as Invalid.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityType_Invalid", Value = 0)]
        ActivityType_Invalid = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityType_DailyStoreChange", Value = 1)]
        ActivityType_DailyStoreChange = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityType_DelegateFight", Value = 2)]
        ActivityType_DelegateFight = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityType_DelegateInvade", Value = 3)]
        ActivityType_DelegateInvade = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityType_DelegateMineral", Value = 4)]
        ActivityType_DelegateMineral = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityType_DelegateTransport", Value = 5)]
        ActivityType_DelegateTransport = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityType_FactionQuest", Value = 6)]
        ActivityType_FactionQuest = 6,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityType_Infect", Value = 7)]
        ActivityType_Infect = 7,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityType_ManualQuest", Value = 8)]
        ActivityType_ManualQuest = 8,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityType_PlayerTrade", Value = 9)]
        ActivityType_PlayerTrade = 9,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityType_RareWormhole", Value = 10)]
        ActivityType_RareWormhole = 10,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityType_ScienceExplore", Value = 11)]
        ActivityType_ScienceExplore = 11,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityType_SpaceSignal", Value = 12)]
        ActivityType_SpaceSignal = 12,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ActivityType_Wormhole", Value = 13)]
        ActivityType_Wormhole = 13,
        /// <summary>
        /// The last two members drop the ActivityType_ prefix; their attribute names match the
        /// members as written.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"WormholeNormal", Value = 14)]
        WormholeNormal = 14,
        [ProtoBuf.ProtoEnumAttribute(Name = @"WormholeSuper", Value = 15)]
        WormholeSuper = 15,
    }
}
