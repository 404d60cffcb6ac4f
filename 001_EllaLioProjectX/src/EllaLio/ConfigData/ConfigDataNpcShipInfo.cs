/*
 * Declares two protobuf-net enums for NPC ship configuration: one lists AI behaviour switches and
 * the other lists the role a ship plays. In each member's ProtoEnumAttribute, Name repeats the
 * member name and Value equals the C# constant, so the number protobuf-net writes is the same
 * integer a cast gives. Renumbering a member changes that integer, so data encoded before the
 * change would decode to a different member.
 */
namespace EllaLio.ConfigData
{
    /// <summary>
    /// Despite the Flag name, members are numbered 1 to 21 in steps of one, not as powers of two,
    /// and the enum has no Flags attribute. OR-ing two of them therefore yields another member:
    /// EnableAutoNormalAttack (1) | EnableHighSlotAuto (2) gives 3, which is EnableBooster. No
    /// member has value 0, so a field of this type left at its default matches no name.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = "NpcShipAIFlag")]
    public enum NpcShipAIFlag
    {
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_EnableAutoNormalAttack", Value = 1)]
        NpcShipAIFlag_EnableAutoNormalAttack = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_EnableHighSlotAuto", Value = 2)]
        NpcShipAIFlag_EnableHighSlotAuto = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_EnableBooster", Value = 3)]
        NpcShipAIFlag_EnableBooster = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_EnableBlink", Value = 4)]
        NpcShipAIFlag_EnableBlink = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_EnableSelfRepairer", Value = 5)]
        NpcShipAIFlag_EnableSelfRepairer = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_EnableSelfEnergyHot", Value = 6)]
        NpcShipAIFlag_EnableSelfEnergyHot = 6,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_EnableSelfEnhance", Value = 7)]
        NpcShipAIFlag_EnableSelfEnhance = 7,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_EnableRemoteRepairer", Value = 8)]
        NpcShipAIFlag_EnableRemoteRepairer = 8,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_EnableEnemyDebuff", Value = 9)]
        NpcShipAIFlag_EnableEnemyDebuff = 9,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_EnbaleTeamEnhance", Value = 10)]
        NpcShipAIFlag_EnbaleTeamEnhance = 10,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_PreferNoPlayerTarget", Value = 11)]
        NpcShipAIFlag_PreferNoPlayerTarget = 11,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_FightBack4Player", Value = 12)]
        NpcShipAIFlag_FightBack4Player = 12,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_AroundTargetByMaxWeaponRange", Value = 13)]
        NpcShipAIFlag_AroundTargetByMaxWeaponRange = 13,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_PreferPlayerTarget", Value = 14)]
        NpcShipAIFlag_PreferPlayerTarget = 14,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_EnableTacticalEquip", Value = 15)]
        NpcShipAIFlag_EnableTacticalEquip = 15,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_PreferPlayerAndHiredCaptainTarget", Value = 16)]
        NpcShipAIFlag_PreferPlayerAndHiredCaptainTarget = 16,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_EnableBoosterAwayFromTarget", Value = 17)]
        NpcShipAIFlag_EnableBoosterAwayFromTarget = 17,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_RandPickLockTargetGuardRadius", Value = 18)]
        NpcShipAIFlag_RandPickLockTargetGuardRadius = 18,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_PreferLessEnemyTaret", Value = 19)]
        NpcShipAIFlag_PreferLessEnemyTaret = 19,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_OnlyAttackLockTarget", Value = 20)]
        NpcShipAIFlag_OnlyAttackLockTarget = 20,
        /// <summary>
        /// A new member takes the next free value, 22, and repeats it in the attribute's Value.
        /// Reusing a number would give two members the same integer.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipAIFlag_EnableAutoSuperWeapon", Value = 21)]
        NpcShipAIFlag_EnableAutoSuperWeapon = 21,

    }
    /// <summary>
    /// Members run from 0 to 7, and Max sits at 8, one past the last real role. Max therefore
    /// equals the count of real members, and a loop from Normal while below Max visits all eight.
    /// Normal at 0 is also what a field of this type holds by default.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = "NpcShipFunctionType")]
    public enum NpcShipFunctionType
    {
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipFunctionType_Normal", Value = 0)]
        NpcShipFunctionType_Normal = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipFunctionType_StargatePoliceTurret", Value = 1)]
        NpcShipFunctionType_StargatePoliceTurret = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipFunctionType_Custom", Value = 2)]
        NpcShipFunctionType_Custom = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipFunctionType_Swat", Value = 3)]
        NpcShipFunctionType_Swat = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipFunctionType_FakeBuilding", Value = 4)]
        NpcShipFunctionType_FakeBuilding = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipFunctionType_GuildBuilding", Value = 5)]
        NpcShipFunctionType_GuildBuilding = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipFunctionType_Declaringfacility", Value = 6)]
        NpcShipFunctionType_Declaringfacility = 6,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipFunctionType_ShieldStabiliser", Value = 7)]
        NpcShipFunctionType_ShieldStabiliser = 7,
        /// <summary>
        /// Max is not a role. A new role goes before it, and Max moves up by one so it keeps
        /// equalling the count of real roles.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcShipFunctionType_Max", Value = 8)]
        NpcShipFunctionType_Max = 8,

    }
}
