/*
 * Enumerates the kinds of buff behaviour used in config data, numbered 1 to 27, with protobuf-net
 * wire numbers equal to the C# values. The kinds do not form contiguous bands: DOT and HOT
 * variants appear at 2–9 and again at 18–24, with other kinds in between. A kind therefore cannot
 * be classified by a range check and has to be matched member by member. Zero is not a member, so
 * a BufType left at its default names no kind.
 */
namespace EllaLio.ConfigData
{
    [global::ProtoBuf.ProtoContractAttribute(Name = @"BufType")]
    public enum BufType
    {
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_PropertiesModify", Value = 1)]
        BufType_PropertiesModify = 1,
        /// <summary>
        /// The DOT group at 2 to 5 and the HOT group at 6 to 9 line up by target: shield, armor,
        /// energy, then super-weapon energy. Adding 4 to a DOT kind gives the HOT kind for the same
        /// target, so 3 (DOTArmor) maps to 7 (HOTArmor). The energy pair differs in suffix:
        /// DOTEnergyPercent is at 4 and HOTEnergy at 8.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_DOTShield", Value = 2)]
        BufType_DOTShield = 2,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_DOTArmor", Value = 3)]
        BufType_DOTArmor = 3,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_DOTEnergyPercent", Value = 4)]
        BufType_DOTEnergyPercent = 4,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_DOTSuperWeaponEnergy", Value = 5)]
        BufType_DOTSuperWeaponEnergy = 5,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_HOTShield", Value = 6)]
        BufType_HOTShield = 6,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_HOTArmor", Value = 7)]
        BufType_HOTArmor = 7,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_HOTEnergy", Value = 8)]
        BufType_HOTEnergy = 8,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_HOTSuperWeaponEnergy", Value = 9)]
        BufType_HOTSuperWeaponEnergy = 9,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_ShieldEx", Value = 10)]
        BufType_ShieldEx = 10,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_ArmorEx", Value = 11)]
        BufType_ArmorEx = 11,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_ShieldProtect", Value = 12)]
        BufType_ShieldProtect = 12,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_ArmorProtect", Value = 13)]
        BufType_ArmorProtect = 13,
        /// <summary>
        /// Members 14 to 17 sit between the two runs of DOT and HOT kinds, so neither family is
        /// contiguous across the enum.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_WeaponEquipCDSpeedUpByKillTarget", Value = 14)]
        BufType_WeaponEquipCDSpeedUpByKillTarget = 14,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_EndByHighSlotLaunch", Value = 15)]
        BufType_EndByHighSlotLaunch = 15,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_EndByHighSlotAndSuperWeaponEquipLaunch", Value = 16)]
        BufType_EndByHighSlotAndSuperWeaponEquipLaunch = 16,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_EndByHighAndMiddleSlotLaunch", Value = 17)]
        BufType_EndByHighAndMiddleSlotLaunch = 17,
        /// <summary>
        /// The percent variants at 18 to 22 do not follow the pairwise order of 2 to 9. Values 18
        /// and 19 are DOT shield and armor, 20 to 22 are HOT shield, armor and energy, and
        /// HOTEnergyPercent at 22 has its DOT counterpart back at 4.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_DOTShieldPercent", Value = 18)]
        BufType_DOTShieldPercent = 18,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_DOTArmorPercent", Value = 19)]
        BufType_DOTArmorPercent = 19,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_HOTShieldPercent", Value = 20)]
        BufType_HOTShieldPercent = 20,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_HOTArmorPercent", Value = 21)]
        BufType_HOTArmorPercent = 21,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_HOTEnergyPercent", Value = 22)]
        BufType_HOTEnergyPercent = 22,
        /// <summary>
        /// Values 23 and 24 are a flat kind followed by its percent form, the only place in this
        /// enum where such a pair is adjacent.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_DOTShieldAndArmor", Value = 23)]
        BufType_DOTShieldAndArmor = 23,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_DOTShieldAndArmorPercent", Value = 24)]
        BufType_DOTShieldAndArmorPercent = 24,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_ShipAnimation", Value = 25)]
        BufType_ShipAnimation = 25,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_LimitDamage", Value = 26)]
        BufType_LimitDamage = 26,
        /// <summary>
        /// PureDisplayEffect, 27, is the highest value. Unlike BlueprintType and ChipType, this
        /// enum has no Max sentinel bounding its range.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufType_PureDisplayEffect", Value = 27)]
        BufType_PureDisplayEffect = 27
    }
}
