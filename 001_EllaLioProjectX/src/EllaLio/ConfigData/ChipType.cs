/*
 * Enumerates the kinds of chip effect, numbered 1 to 11 with a Max sentinel at 12, serialized by
 * protobuf-net with wire numbers equal to their C# values.
 */
namespace EllaLio.ConfigData
{
    [global::ProtoBuf.ProtoContractAttribute(Name = @"ChipType")]
    public enum ChipType
    {
        /// <summary>
        /// The four weapon-kind effects take 1 to 4 in the order Missile, Railgun, Plasma, Laser.
        /// BlueprintType lists these weapons in a different order, with Railgun at 7 and Missile at
        /// 12, so no fixed offset maps between the two enums.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"ChipType_MissileEffect", Value = 1)]
        ChipType_MissileEffect = 1,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"ChipType_RailgunEffect", Value = 2)]
        ChipType_RailgunEffect = 2,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"ChipType_PlasmaEffect", Value = 3)]
        ChipType_PlasmaEffect = 3,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"ChipType_LaserEffect", Value = 4)]
        ChipType_LaserEffect = 4,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"ChipType_ReduceDefenceEffect", Value = 5)]
        ChipType_ReduceDefenceEffect = 5,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"ChipType_ShieldResistEffect", Value = 6)]
        ChipType_ShieldResistEffect = 6,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"ChipType_ShieldMaxValueEffect", Value = 7)]
        ChipType_ShieldMaxValueEffect = 7,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"ChipType_EnergyLimitEffect", Value = 8)]
        ChipType_EnergyLimitEffect = 8,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"ChipType_WeaponUseCostEffect", Value = 9)]
        ChipType_WeaponUseCostEffect = 9,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"ChipType_MaxSpeedEffect", Value = 10)]
        ChipType_MaxSpeedEffect = 10,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"ChipType_ShipVolumeEffect", Value = 11)]
        ChipType_ShipVolumeEffect = 11,
        /// <summary>
        /// With no member at 0, the test value &gt;= 1 &amp;&amp; value &lt; Max accepts exactly
        /// the eleven effect kinds.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"ChipType_Max", Value = 12)]
        ChipType_Max = 12
    }
}
