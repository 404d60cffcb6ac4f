/*
 * Defines three protobuf-net contract enums for weapon configuration: category, damage type and
 * weapon type. Each ProtoEnum attribute pairs a wire name with a Value equal to the member's C#
 * number, so serialized data and code use the same integers for every attributed member.
 */
using ProtoBuf;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// Real categories run from 1 to 8, and WeaponCategory_Max at 9 sits one past the last.
    /// SmallWeapon is the only member at 0 and the only one without a ProtoEnum attribute.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"WeaponCategory")]
    public enum WeaponCategory
    {
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponCategory_Railgun", Value=1)]
            WeaponCategory_Railgun = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponCategory_Plasma", Value=2)]
            WeaponCategory_Plasma = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponCategory_Cannon", Value=3)]
            WeaponCategory_Cannon = 3,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponCategory_Laser", Value=4)]
            WeaponCategory_Laser = 4,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponCategory_Drone", Value=5)]
            WeaponCategory_Drone = 5,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponCategory_Missile", Value=6)]
            WeaponCategory_Missile = 6,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponCategory_NormalAttack", Value=7)]
            WeaponCategory_NormalAttack = 7,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponCategory_Equip", Value=8)]
            WeaponCategory_Equip = 8,
            /// <summary>
            /// Max stays one past the last real category (8 + 1 = 9), so a category added before it
            /// means moving Max up to keep that order.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponCategory_Max", Value=9)]
            WeaponCategory_Max = 9,
            /// <summary>
            /// The category a cleared bullet process holds until its launcher sets one. Chosen as
            /// 0, the value no real category uses, so a cleared bullet routes to no hit listener.
            /// </summary>
            SmallWeapon = 0
    }
    
    /// <summary>
    /// Only the values 1 to 3 exist; a default or uninitialized WeaponDamageType is 0, which
    /// matches no named member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"WeaponDamageType")]
    public enum WeaponDamageType
    {
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponDamageType_Heat", Value=1)]
            WeaponDamageType_Heat = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponDamageType_Kinetic", Value=2)]
            WeaponDamageType_Kinetic = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponDamageType_Electric", Value=3)]
            WeaponDamageType_Electric = 3
    }
    
    /// <summary>
    /// Weapon types run from 1 to 10 with WeaponType_Max at 11, one past the last. Like
    /// WeaponDamageType, it has no member at 0, so default(WeaponType) is an unnamed value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"WeaponType")]
    public enum WeaponType
    {
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponType_BurstRailgun", Value=1)]
            WeaponType_BurstRailgun = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponType_SniperRailgun", Value=2)]
            WeaponType_SniperRailgun = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponType_MissileLauncher", Value=3)]
            WeaponType_MissileLauncher = 3,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponType_LaserPulse", Value=4)]
            WeaponType_LaserPulse = 4,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponType_LaserBunding", Value=5)]
            WeaponType_LaserBunding = 5,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponType_FreePlasma", Value=6)]
            WeaponType_FreePlasma = 6,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponType_HiNRGPlasma", Value=7)]
            WeaponType_HiNRGPlasma = 7,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponType_DroneCabin", Value=8)]
            WeaponType_DroneCabin = 8,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponType_AutoCannon", Value=9)]
            WeaponType_AutoCannon = 9,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponType_CannonHowitzer", Value=10)]
            WeaponType_CannonHowitzer = 10,
            [global::ProtoBuf.ProtoEnum(Name=@"WeaponType_Max", Value=11)]
            WeaponType_Max = 11
    }
}
