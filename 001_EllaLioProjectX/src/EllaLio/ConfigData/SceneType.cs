/*
 * Lists the kinds of scene as protobuf enum values 0 to 10, and each member has the same number in
 * C# and on the wire. A SceneType field that is never set holds 0, which is
 * SceneType_GuildActionScene.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"SceneType")]
    public enum SceneType
    {
        /// <summary>
        /// Because 0 is the default, an unset scene type cannot be told apart from a guild action
        /// scene by value alone.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"SceneType_GuildActionScene", Value = 0)]
        SceneType_GuildActionScene = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SceneType_GuildBuildingScene", Value = 1)]
        SceneType_GuildBuildingScene = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SceneType_InfectFinalBattle", Value = 2)]
        SceneType_InfectFinalBattle = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SceneType_Invade", Value = 3)]
        SceneType_Invade = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SceneType_Quest", Value = 4)]
        SceneType_Quest = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SceneType_SpaceSignal", Value = 5)]
        SceneType_SpaceSignal = 5,
        /// <summary>
        /// The five wormhole kinds sit together at 6 to 10. A new member must keep its C# value and
        /// its ProtoEnum Value equal and unused.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"SceneType_WormholeBackPoint", Value = 6)]
        SceneType_WormholeBackPoint = 6,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SceneType_WormholeEntry", Value = 7)]
        SceneType_WormholeEntry = 7,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SceneType_WormholeGate", Value = 8)]
        SceneType_WormholeGate = 8,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SceneType_WormholeSpecial", Value = 9)]
        SceneType_WormholeSpecial = 9,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SceneType_WormholeTunnel", Value = 10)]
        SceneType_WormholeTunnel = 10,
    }
}
