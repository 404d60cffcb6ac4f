/*
 * Defines the kinds of blueprint used in config data, each written by protobuf-net as an integer
 * equal to its C# value. The members fall into contiguous bands by category: ship hulls 1–6,
 * weapons 7–12, ammunition 13–18, devices 19–27, components 28–32 and other modules 33–39. An
 * Invalid sentinel at 0 and a Max sentinel at 40 bracket the bands. Stored or transmitted data
 * carries only the number, so each Value has to stay fixed once such data exists.
 */
namespace EllaLio.ConfigData
{
    /// <summary>
    /// The contract Name is the enum's name in protobuf schemas. The binary encoding writes each
    /// member as its integer Value, so renaming a C# member leaves the bytes unchanged and the
    /// member still reads back under the same number.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name = @"BlueprintType")]
    public enum BlueprintType
    {
        
        /// <summary>
        /// Zero is the C# default for any BlueprintType field, so a value never assigned reads back
        /// as Invalid rather than as a real blueprint kind.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_Invalid", Value = 0)]
        BlueprintType_Invalid = 0,
        /// <summary>
        /// Ship band, 1 to 6, ordered Frigate through BattleShip and then Industry. A test of 1
        /// &lt;= value &amp;&amp; value &lt;= 6 selects every ship blueprint and no other kind.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_ShipBlueprint_Frigate", Value = 1)]
        BlueprintType_ShipBlueprint_Frigate = 1,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_ShipBlueprint_Destroyer", Value = 2)]
        BlueprintType_ShipBlueprint_Destroyer = 2,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_ShipBlueprint_Cruiser", Value = 3)]
        BlueprintType_ShipBlueprint_Cruiser = 3,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_ShipBlueprint_BattleCruiser", Value = 4)]
        BlueprintType_ShipBlueprint_BattleCruiser = 4,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_ShipBlueprint_BattleShip", Value = 5)]
        BlueprintType_ShipBlueprint_BattleShip = 5,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_ShipBlueprint_Industry", Value = 6)]
        BlueprintType_ShipBlueprint_Industry = 6,
        /// <summary>
        /// Weapon band, 7 to 12. The six weapon kinds are listed in the same order as the six
        /// ammunition kinds at 13 to 18, so the matching ammunition sits exactly 6 higher: Railgun
        /// 7 pairs with 13, and Missile 12 pairs with 18.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_WeaponBlueprint_Weapon_Railgun", Value = 7)]
        BlueprintType_WeaponBlueprint_Weapon_Railgun = 7,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_WeaponBlueprint_Weapon_Plasma", Value = 8)]
        BlueprintType_WeaponBlueprint_Weapon_Plasma = 8,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_WeaponBlueprint_Weapon_Cannon", Value = 9)]
        BlueprintType_WeaponBlueprint_Weapon_Cannon = 9,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_WeaponBlueprint_Weapon_Laser", Value = 10)]
        BlueprintType_WeaponBlueprint_Weapon_Laser = 10,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_WeaponBlueprint_Weapon_Drone", Value = 11)]
        BlueprintType_WeaponBlueprint_Weapon_Drone = 11,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_WeaponBlueprint_Weapon_Missile", Value = 12)]
        BlueprintType_WeaponBlueprint_Weapon_Missile = 12,
        /// <summary>
        /// Ammunition band, 13 to 18, in the weapon band's order. Subtracting 6 gives the weapon
        /// kind with the same suffix; for example, 16 (Laser) minus 6 is 10 (Weapon_Laser).
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_AmmoBlueprint_Ammo_Railgun", Value = 13)]
        BlueprintType_AmmoBlueprint_Ammo_Railgun = 13,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_AmmoBlueprint_Ammo_Plasma", Value = 14)]
        BlueprintType_AmmoBlueprint_Ammo_Plasma = 14,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_AmmoBlueprint_Ammo_Cannon", Value = 15)]
        BlueprintType_AmmoBlueprint_Ammo_Cannon = 15,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_AmmoBlueprint_Ammo_Laser", Value = 16)]
        BlueprintType_AmmoBlueprint_Ammo_Laser = 16,
        /// <summary>
        /// The identifier and its Name string have identical spelling, and that spelling is what
        /// schema output and name-based lookups such as Enum.Parse expect. The wire itself carries
        /// only 17.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_AmmoBlueprintt_Ammo_Drone", Value = 17)]
        BlueprintType_AmmoBlueprintt_Ammo_Drone = 17,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_AmmoBlueprint_Ammo_Missile", Value = 18)]
        BlueprintType_AmmoBlueprint_Ammo_Missile = 18,
        /// <summary>
        /// Device band, 19 to 27, the widest band with nine members. RemoteEnhancer at 27 comes
        /// after TacticalEquipment, so the three enhancer kinds (19, 20, 27) are not contiguous
        /// within the band.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_DeviceBlueprint_SelfEnhancer", Value = 19)]
        BlueprintType_DeviceBlueprint_SelfEnhancer = 19,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_DeviceBlueprint_RangeEnhancer", Value = 20)]
        BlueprintType_DeviceBlueprint_RangeEnhancer = 20,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_DeviceBlueprint_SelfRecover", Value = 21)]
        BlueprintType_DeviceBlueprint_SelfRecover = 21,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_DeviceBlueprint_RemoteRecover", Value = 22)]
        BlueprintType_DeviceBlueprint_RemoteRecover = 22,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_DeviceBlueprint_RangeRecover", Value = 23)]
        BlueprintType_DeviceBlueprint_RangeRecover = 23,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_DeviceBlueprint_RemoteDisturber", Value = 24)]
        BlueprintType_DeviceBlueprint_RemoteDisturber = 24,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_DeviceBlueprint_RangeDisturber", Value = 25)]
        BlueprintType_DeviceBlueprint_RangeDisturber = 25,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_DeviceBlueprint_TacticalEquipment", Value = 26)]
        BlueprintType_DeviceBlueprint_TacticalEquipment = 26,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_DeviceBlueprint_RemoteEnhancer", Value = 27)]
        BlueprintType_DeviceBlueprint_RemoteEnhancer = 27,
        /// <summary>
        /// Component band, 28 to 32, holding five enhancer kinds.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_ComponentBlueprint_DamageEnhancer", Value = 28)]
        BlueprintType_ComponentBlueprint_DamageEnhancer = 28,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_ComponentBlueprint_ShootRangeEnhancer", Value = 29)]
        BlueprintType_ComponentBlueprint_ShootRangeEnhancer = 29,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_ComponentBlueprint_ElectronicEnhancer", Value = 30)]
        BlueprintType_ComponentBlueprint_ElectronicEnhancer = 30,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_ComponentBlueprint_ShieldEnhancer", Value = 31)]
        BlueprintType_ComponentBlueprint_ShieldEnhancer = 31,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_ComponentBlueprint_DrivingEnhancer", Value = 32)]
        BlueprintType_ComponentBlueprint_DrivingEnhancer = 32,
        /// <summary>
        /// Other band, 33 to 39, holding module kinds. Warehousing at 39 is the highest real
        /// member.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_OtherBlueprint_Module_Weapon", Value = 33)]
        BlueprintType_OtherBlueprint_Module_Weapon = 33,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_OtherBlueprint_Module_Defence", Value = 34)]
        BlueprintType_OtherBlueprint_Module_Defence = 34,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_OtherBlueprint_Module_Accelerate", Value = 35)]
        BlueprintType_OtherBlueprint_Module_Accelerate = 35,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_OtherBlueprint_Module_Energy", Value = 36)]
        BlueprintType_OtherBlueprint_Module_Energy = 36,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_OtherBlueprint_Module_Tactics", Value = 37)]
        BlueprintType_OtherBlueprint_Module_Tactics = 37,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_OtherBlueprint_Module_Collection", Value = 38)]
        BlueprintType_OtherBlueprint_Module_Collection = 38,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_OtherBlueprint_Module_Warehousing", Value = 39)]
        BlueprintType_OtherBlueprint_Module_Warehousing = 39,
        /// <summary>
        /// Max is one above the last real member, so the test value &gt; Invalid &amp;&amp; value
        /// &lt; Max accepts exactly 1 to 39 and rejects both sentinels.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintType_Max", Value = 40)]
        BlueprintType_Max = 40
    }
}
