/*
 * Numbers the kinds of object in space with the same value in C# and on the wire. Members 1 to 13
 * carry the SpaceObjectType_ prefix in alphabetical order, and AIBattleShip, AICar and SpaceShip
 * follow at 14 to 16 without it. An unset value holds SpaceObjectType_Invalid (0).
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"SpaceObjectType")]
    public enum SpaceObjectType
    {
        /// <summary>
        /// Invalid is 0, so any object type never assigned reads as Invalid.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceObjectType_Invalid", Value = 0)]
        SpaceObjectType_Invalid = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceObjectType_DropBox", Value = 1)]
        SpaceObjectType_DropBox = 1,
        /// <summary>
        /// HiredCaptainShip (2), NpcShip (4) and PlayerShip (7) are separate values, and SpaceShip
        /// (16) is a fourth. A test for one ship kind does not match the others.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceObjectType_HiredCaptainShip", Value = 2)]
        SpaceObjectType_HiredCaptainShip = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceObjectType_Moon", Value = 3)]
        SpaceObjectType_Moon = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceObjectType_NpcShip", Value = 4)]
        SpaceObjectType_NpcShip = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceObjectType_Planet", Value = 5)]
        SpaceObjectType_Planet = 5,
        /// <summary>
        /// PlanetLikeBuilding (6) has its own value, apart from Planet (5), so a check for Planet
        /// does not cover it.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceObjectType_PlanetLikeBuilding", Value = 6)]
        SpaceObjectType_PlanetLikeBuilding = 6,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceObjectType_PlayerShip", Value = 7)]
        SpaceObjectType_PlayerShip = 7,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceObjectType_Scene", Value = 8)]
        SpaceObjectType_Scene = 8,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceObjectType_SceneObject", Value = 9)]
        SpaceObjectType_SceneObject = 9,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceObjectType_SimpleObject", Value = 10)]
        SpaceObjectType_SimpleObject = 10,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceObjectType_SpaceStation", Value = 11)]
        SpaceObjectType_SpaceStation = 11,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceObjectType_Star", Value = 12)]
        SpaceObjectType_Star = 12,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceObjectType_StarGate", Value = 13)]
        SpaceObjectType_StarGate = 13,
        /// <summary>
        /// The unprefixed members take the values after StarGate (13). A new prefixed member must
        /// still take an unused number, not one from its alphabetical place.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"AIBattleShip", Value = 14)]
        AIBattleShip = 14,
        [ProtoBuf.ProtoEnumAttribute(Name = @"AICar", Value = 15)]
        AICar = 15,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SpaceShip", Value = 16)]
        SpaceShip = 16,
    }
}
