/*
 * Names gameplay flag bits, where each non-zero member is a distinct power of two, so several
 * flags fit together in one integer. Protobuf-net writes the enum as that integer value.
 */
namespace EllaLio.ConfigData
{
    [global::ProtoBuf.ProtoContractAttribute(Name = @"BufGamePlayFlag")]
    public enum BufGamePlayFlag
    {
        
        /// <summary>
        /// None, 0, is the empty set. OR-ing it into a mask changes nothing, and a mask equal to
        /// None has no flag raised.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_None", Value = 0)]
        BufGamePlayFlag_None = 0,
        /// <summary>
        /// The values double from 1 up to 8192, so any combination is unique. For example,
        /// Invisible | ShipMoveDisable gives 2 | 128 = 130, and (mask &amp; 128) != 0 tests for the
        /// second flag.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_WormholeEnv", Value = 1)]
        BufGamePlayFlag_WormholeEnv = 1,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_Invisible", Value = 2)]
        BufGamePlayFlag_Invisible = 2,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_Booster", Value = 4)]
        BufGamePlayFlag_Booster = 4,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_WormholeSolarEnv", Value = 8)]
        BufGamePlayFlag_WormholeSolarEnv = 8,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_SuperEquipFlag_AddShieldWhenEnergyCosting", Value = 16)]
        BufGamePlayFlag_SuperEquipFlag_AddShieldWhenEnergyCosting = 16,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_PVPProtectFlag", Value = 32)]
        BufGamePlayFlag_PVPProtectFlag = 32,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_ShieldRepairerDisable", Value = 64)]
        BufGamePlayFlag_ShieldRepairerDisable = 64,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_ShipMoveDisable", Value = 128)]
        BufGamePlayFlag_ShipMoveDisable = 128,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_ShipJumpDisable", Value = 256)]
        BufGamePlayFlag_ShipJumpDisable = 256,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_ShipBlinkDisable", Value = 512)]
        BufGamePlayFlag_ShipBlinkDisable = 512,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_FlagShipTeleportDisable", Value = 1024)]
        BufGamePlayFlag_FlagShipTeleportDisable = 1024,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_WeaponEquipDisable", Value = 2048)]
        BufGamePlayFlag_WeaponEquipDisable = 2048,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_SuperWeaponEquipEnergyRecoveryDisable", Value = 4096)]
        BufGamePlayFlag_SuperWeaponEquipEnergyRecoveryDisable = 4096,
        /// <summary>
        /// Without FlagsAttribute on the enum, ToString on a combined value such as 130 returns the
        /// digits rather than a list of member names.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_FlagShipAvailable", Value = 8192)]
        BufGamePlayFlag_FlagShipAvailable = 8192,
        /// <summary>
        /// Max is the next bit above the highest flag, 16384 = 2 × 8192, so every real flag is
        /// below it. Max - 1 = 16383 has all fourteen flag bits set.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BufGamePlayFlag_Max", Value = 16384)]
        BufGamePlayFlag_Max = 16384
    }
}
