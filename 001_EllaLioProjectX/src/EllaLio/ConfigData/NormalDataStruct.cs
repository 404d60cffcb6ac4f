/*
 * Declares the integer-valued enumerations in the ConfigData namespace, each marked as a
 * protobuf-net contract so its values can be serialized. Every member carries an explicit Value
 * equal to its C# value, so reordering members in the source does not renumber them. Changing a
 * number changes what existing serialized data decodes to, because protobuf's binary encoding
 * stores the number, not the name. Four of the enums end with a _Max member one past their highest
 * real value. The captain flag enum instead uses powers of two, so its members occupy separate
 * bits and can be combined bitwise.
 */
using ProtoBuf;

namespace EllaLio.ConfigData
{
// <summary>
/// 商店条目类型
/// </summary>
[global::ProtoBuf.ProtoContract(Name=@"NpcShopItemType")]
public enum NpcShopItemType
{
        
  /// <summary>
  /// Zero is the value a C# enum field holds when nothing assigns it, so an unset or
  /// default-initialized field reads as this Invalid member rather than as any real shop category.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Invalid", Value=0)]
  NpcShopItemType_Invalid = 0,
  /// <summary>
  /// Values 1 through 35 are blueprint categories, and each one has a matching non-blueprint
  /// category with the same suffix exactly 42 higher: Frigate blueprint 1 pairs with Ship_Frigate
  /// 43, and Industry blueprint 6 pairs with Ship_Industry 48.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_ShipBlueprint_Frigate", Value=1)]
  NpcShopItemType_ShipBlueprint_Frigate = 1,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_ShipBlueprint_Destroyer", Value=2)]
  NpcShopItemType_ShipBlueprint_Destroyer = 2,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_ShipBlueprint_Cruiser", Value=3)]
  NpcShopItemType_ShipBlueprint_Cruiser = 3,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_ShipBlueprint_BattleCruiser", Value=4)]
  NpcShopItemType_ShipBlueprint_BattleCruiser = 4,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_ShipBlueprint_BattleShip", Value=5)]
  NpcShopItemType_ShipBlueprint_BattleShip = 5,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_ShipBlueprint_Industry", Value=6)]
  NpcShopItemType_ShipBlueprint_Industry = 6,
  /// <summary>
  /// Weapon blueprints take 7 to 12 in the order Railgun, Plasma, Cannon, Laser, Drone, Missile;
  /// the ammo blueprints at 16 to 21 and the weapon and ammo items at 49 to 54 and 58 to 63 repeat
  /// that same order.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_WeaponBlueprint_Weapon_Railgun", Value=7)]
  NpcShopItemType_WeaponBlueprint_Weapon_Railgun = 7,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_WeaponBlueprint_Weapon_Plasma", Value=8)]
  NpcShopItemType_WeaponBlueprint_Weapon_Plasma = 8,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_WeaponBlueprint_Weapon_Cannon", Value=9)]
  NpcShopItemType_WeaponBlueprint_Weapon_Cannon = 9,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_WeaponBlueprint_Weapon_Laser", Value=10)]
  NpcShopItemType_WeaponBlueprint_Weapon_Laser = 10,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_WeaponBlueprint_Weapon_Drone", Value=11)]
  NpcShopItemType_WeaponBlueprint_Weapon_Drone = 11,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_WeaponBlueprint_Weapon_Missile", Value=12)]
  NpcShopItemType_WeaponBlueprint_Weapon_Missile = 12,
  /// <summary>
  /// The three slot kinds run High, Middle, Low at 13 to 15 and are mirrored by the equip items at
  /// 55 to 57, so HighSlot blueprint 13 plus 42 gives Equip_HighSlot 55.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_EquipBlueprint_Equip_HighSlot", Value=13)]
  NpcShopItemType_EquipBlueprint_Equip_HighSlot = 13,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_EquipBlueprint_Equip_MiddleSlot", Value=14)]
  NpcShopItemType_EquipBlueprint_Equip_MiddleSlot = 14,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_EquipBlueprint_Equip_LowSlot", Value=15)]
  NpcShopItemType_EquipBlueprint_Equip_LowSlot = 15,
  /// <summary>
  /// Ammo blueprints 16 to 21 map onto Ammo items 58 to 63 by the same step of 42; for example,
  /// Laser ammo blueprint 19 corresponds to Ammo_Laser 61.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_AmmoBlueprint_Ammo_Railgun", Value=16)]
  NpcShopItemType_AmmoBlueprint_Ammo_Railgun = 16,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_AmmoBlueprint_Ammo_Plasma", Value=17)]
  NpcShopItemType_AmmoBlueprint_Ammo_Plasma = 17,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_AmmoBlueprint_Ammo_Cannon", Value=18)]
  NpcShopItemType_AmmoBlueprint_Ammo_Cannon = 18,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_AmmoBlueprint_Ammo_Laser", Value=19)]
  NpcShopItemType_AmmoBlueprint_Ammo_Laser = 19,
  /// <summary>
  /// The contract name is written out to match this member exactly, and its value 20 still lines up
  /// with Ammo_Drone at 62 under the 42 offset.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_AmmoBlueprintt_Ammo_Drone", Value=20)]
  NpcShopItemType_AmmoBlueprintt_Ammo_Drone = 20,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_AmmoBlueprint_Ammo_Missile", Value=21)]
  NpcShopItemType_AmmoBlueprint_Ammo_Missile = 21,
  /// <summary>
  /// Nine device blueprint kinds occupy 22 to 30: enhancer and recover kinds in self, remote and
  /// range forms, disturbers in remote and range forms only, then tactical equipment. Device items
  /// 64 to 72 follow in the same order.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_DeviceBlueprint_Equip_SelfEnhancer", Value=22)]
  NpcShopItemType_DeviceBlueprint_Equip_SelfEnhancer = 22,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_DeviceBlueprint_Equip_RemoteEnhancer", Value=23)]
  NpcShopItemType_DeviceBlueprint_Equip_RemoteEnhancer = 23,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_DeviceBlueprint_Equip_RangeEnhancer", Value=24)]
  NpcShopItemType_DeviceBlueprint_Equip_RangeEnhancer = 24,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_DeviceBlueprint_Equip_SelfRecover", Value=25)]
  NpcShopItemType_DeviceBlueprint_Equip_SelfRecover = 25,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_DeviceBlueprint_Equip_RemoteRecover", Value=26)]
  NpcShopItemType_DeviceBlueprint_Equip_RemoteRecover = 26,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_DeviceBlueprint_Equip_RangeRecover", Value=27)]
  NpcShopItemType_DeviceBlueprint_Equip_RangeRecover = 27,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_DeviceBlueprint_Equip_RemoteDisturber", Value=28)]
  NpcShopItemType_DeviceBlueprint_Equip_RemoteDisturber = 28,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_DeviceBlueprint_Equip_RangeDisturber", Value=29)]
  NpcShopItemType_DeviceBlueprint_Equip_RangeDisturber = 29,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_DeviceBlueprint_Equip_TacticalEquipment", Value=30)]
  NpcShopItemType_DeviceBlueprint_Equip_TacticalEquipment = 30,
  /// <summary>
  /// Component blueprints 31 to 35 are the last values the 42 offset covers; DrivingEnhancer
  /// blueprint 35 matches Component_DrivingEnhancer 77.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_ComponentBlueprint_DamageEnhancer", Value=31)]
  NpcShopItemType_ComponentBlueprint_DamageEnhancer = 31,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_ComponentBlueprint_ShootRangeEnhancer", Value=32)]
  NpcShopItemType_ComponentBlueprint_ShootRangeEnhancer = 32,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_ComponentBlueprint_ElectronicEnhancer", Value=33)]
  NpcShopItemType_ComponentBlueprint_ElectronicEnhancer = 33,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_ComponentBlueprint_ShieldEnhancer", Value=34)]
  NpcShopItemType_ComponentBlueprint_ShieldEnhancer = 34,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_ComponentBlueprint_DrivingEnhancer", Value=35)]
  NpcShopItemType_ComponentBlueprint_DrivingEnhancer = 35,
  /// <summary>
  /// The seven module blueprint kinds at 36 to 42 have no counterparts 42 higher, because 78 to 84
  /// hold character chips, production material and feat books. The only non-blueprint module entry
  /// is the single NpcShopItemType_Modules at 87.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_OtherBlueprint_Module_Weapon", Value=36)]
  NpcShopItemType_OtherBlueprint_Module_Weapon = 36,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_OtherBlueprint_Module_Defence", Value=37)]
  NpcShopItemType_OtherBlueprint_Module_Defence = 37,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_OtherBlueprint_Module_Accelerate", Value=38)]
  NpcShopItemType_OtherBlueprint_Module_Accelerate = 38,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_OtherBlueprint_Module_Energy", Value=39)]
  NpcShopItemType_OtherBlueprint_Module_Energy = 39,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_OtherBlueprint_Module_Tactics", Value=40)]
  NpcShopItemType_OtherBlueprint_Module_Tactics = 40,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_OtherBlueprint_Module_Collection", Value=41)]
  NpcShopItemType_OtherBlueprint_Module_Collection = 41,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_OtherBlueprint_Module_Warehousing", Value=42)]
  NpcShopItemType_OtherBlueprint_Module_Warehousing = 42,
  /// <summary>
  /// Ship items start right after the last blueprint value, 42, so every item category from here to
  /// 77 sits at its blueprint category plus 42; for example, Ship_BattleShip 47 is BattleShip
  /// blueprint 5 plus 42.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Ship_Frigate", Value=43)]
  NpcShopItemType_Ship_Frigate = 43,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Ship_Destroyer", Value=44)]
  NpcShopItemType_Ship_Destroyer = 44,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Ship_Cruiser", Value=45)]
  NpcShopItemType_Ship_Cruiser = 45,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Ship_BattleCruiser", Value=46)]
  NpcShopItemType_Ship_BattleCruiser = 46,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Ship_BattleShip", Value=47)]
  NpcShopItemType_Ship_BattleShip = 47,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Ship_Industry", Value=48)]
  NpcShopItemType_Ship_Industry = 48,
  /// <summary>
  /// Weapon items 49 to 54 mirror weapon blueprints 7 to 12; Weapon_Missile 54 is blueprint 12 plus
  /// 42.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Weapon_Railgun", Value=49)]
  NpcShopItemType_Weapon_Railgun = 49,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Weapon_Plasma", Value=50)]
  NpcShopItemType_Weapon_Plasma = 50,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Weapon_Cannon", Value=51)]
  NpcShopItemType_Weapon_Cannon = 51,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Weapon_Laser", Value=52)]
  NpcShopItemType_Weapon_Laser = 52,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Weapon_Drone", Value=53)]
  NpcShopItemType_Weapon_Drone = 53,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Weapon_Missile", Value=54)]
  NpcShopItemType_Weapon_Missile = 54,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Equip_HighSlot", Value=55)]
  NpcShopItemType_Equip_HighSlot = 55,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Equip_MiddleSlot", Value=56)]
  NpcShopItemType_Equip_MiddleSlot = 56,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Equip_LowSlot", Value=57)]
  NpcShopItemType_Equip_LowSlot = 57,
  /// <summary>
  /// Ammo items keep the weapon order, so Ammo_Railgun 58 through Ammo_Missile 63 line up
  /// one-to-one both with their blueprints and, nine lower, with Weapon_Railgun 49 through
  /// Weapon_Missile 54.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Ammo_Railgun", Value=58)]
  NpcShopItemType_Ammo_Railgun = 58,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Ammo_Plasma", Value=59)]
  NpcShopItemType_Ammo_Plasma = 59,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Ammo_Cannon", Value=60)]
  NpcShopItemType_Ammo_Cannon = 60,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Ammo_Laser", Value=61)]
  NpcShopItemType_Ammo_Laser = 61,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Ammo_Drone", Value=62)]
  NpcShopItemType_Ammo_Drone = 62,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Ammo_Missile", Value=63)]
  NpcShopItemType_Ammo_Missile = 63,
  /// <summary>
  /// Device items 64 to 72 repeat the nine-member device order from 22 to 30 and end with
  /// TacticalEquipment at 72.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Device_SelfEnhancer", Value=64)]
  NpcShopItemType_Device_SelfEnhancer = 64,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Device_RemoteEnhancer", Value=65)]
  NpcShopItemType_Device_RemoteEnhancer = 65,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Device_RangeEnhancer", Value=66)]
  NpcShopItemType_Device_RangeEnhancer = 66,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Device_SelfRecover", Value=67)]
  NpcShopItemType_Device_SelfRecover = 67,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Device_RemoteRecover", Value=68)]
  NpcShopItemType_Device_RemoteRecover = 68,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Device_RangeRecover", Value=69)]
  NpcShopItemType_Device_RangeRecover = 69,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Device_RemoteDisturber", Value=70)]
  NpcShopItemType_Device_RemoteDisturber = 70,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Device_RangeDisturber", Value=71)]
  NpcShopItemType_Device_RangeDisturber = 71,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Device_TacticalEquipment", Value=72)]
  NpcShopItemType_Device_TacticalEquipment = 72,
  /// <summary>
  /// Component items close the mirrored range at 77; no value above this point has a blueprint twin
  /// in this enum.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Component_DamageEnhancer", Value=73)]
  NpcShopItemType_Component_DamageEnhancer = 73,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Component_ShootRangeEnhancer", Value=74)]
  NpcShopItemType_Component_ShootRangeEnhancer = 74,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Component_ElectronicEnhancer", Value=75)]
  NpcShopItemType_Component_ElectronicEnhancer = 75,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Component_ShieldEnhancer", Value=76)]
  NpcShopItemType_Component_ShieldEnhancer = 76,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Component_DrivingEnhancer", Value=77)]
  NpcShopItemType_Component_DrivingEnhancer = 77,
  /// <summary>
  /// The four character chip kinds take 78 to 81 and have no blueprint entries in this enum.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_CharChip_Attack", Value=78)]
  NpcShopItemType_CharChip_Attack = 78,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_CharChip_Defence", Value=79)]
  NpcShopItemType_CharChip_Defence = 79,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_CharChip_Electron", Value=80)]
  NpcShopItemType_CharChip_Electron = 80,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_CharChip_Drive", Value=81)]
  NpcShopItemType_CharChip_Drive = 81,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_ProductionMaterial", Value=82)]
  NpcShopItemType_ProductionMaterial = 82,
  /// <summary>
  /// Feat books occupy 83 to 86 in four kinds, between the single production material value 82 and
  /// the modules value 87.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_FeatsBook_Tec", Value=83)]
  NpcShopItemType_FeatsBook_Tec = 83,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_FeatsBook_Produce", Value=84)]
  NpcShopItemType_FeatsBook_Produce = 84,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_FeatsBook_Quest", Value=85)]
  NpcShopItemType_FeatsBook_Quest = 85,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_FeatsBook_Battle", Value=86)]
  NpcShopItemType_FeatsBook_Battle = 86,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Modules", Value=87)]
  NpcShopItemType_Modules = 87,
  /// <summary>
  /// Values 88 to 90 are the Other categories; the plain NpcShopItemType_Other at 90 comes after
  /// its two suffixed variants rather than before them.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Other_Captain", Value=88)]
  NpcShopItemType_Other_Captain = 88,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Other_Manufacture", Value=89)]
  NpcShopItemType_Other_Manufacture = 89,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Other", Value=90)]
  NpcShopItemType_Other = 90,
  /// <summary>
  /// Legal trade goods are split into five suffixed entries from 91 to 95, while illegal trade
  /// goods share the single value 96.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_TradeLegalGood_ECD", Value=91)]
  NpcShopItemType_TradeLegalGood_ECD = 91,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_TradeLegalGood_NEF", Value=92)]
  NpcShopItemType_TradeLegalGood_NEF = 92,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_TradeLegalGood_RS", Value=93)]
  NpcShopItemType_TradeLegalGood_RS = 93,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_TradeLegalGood_OE", Value=94)]
  NpcShopItemType_TradeLegalGood_OE = 94,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_TradeLegalGood_USG", Value=95)]
  NpcShopItemType_TradeLegalGood_USG = 95,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_TradeIllegalGood", Value=96)]
  NpcShopItemType_TradeIllegalGood = 96,
  /// <summary>
  /// Function items take 97 to 99 and the personal exchange item takes 100; each is a standalone
  /// category with no mirrored pair.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_NormalItemFunctionItem_Catalyst", Value=97)]
  NpcShopItemType_NormalItemFunctionItem_Catalyst = 97,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_NormalItemFunctionItem_SpeedUp", Value=98)]
  NpcShopItemType_NormalItemFunctionItem_SpeedUp = 98,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_NormalItemFunctionItem_HiredCaptain", Value=99)]
  NpcShopItemType_NormalItemFunctionItem_HiredCaptain = 99,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_NormalItemExchangeItem_Personal", Value=100)]
  NpcShopItemType_NormalItemExchangeItem_Personal = 100,
  /// <summary>
  /// These two especial entries, at 101 and 102, are the highest real shop categories.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_EspecialRMBEquip_AlphaTech", Value=101)]
  NpcShopItemType_EspecialRMBEquip_AlphaTech = 101,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_EspecialRMBShip_TT", Value=102)]
  NpcShopItemType_EspecialRMBShip_TT = 102,
  /// <summary>
  /// Max is one past the last real member, 102, so valid categories are 1 through 102. 103 works as
  /// an exclusive upper bound, or as a count that includes Invalid, since 0 to 102 is 103 values.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcShopItemType_Max", Value=103)]
  NpcShopItemType_Max = 103
}
        
// <summary>
/// Npc脚本类型
/// </summary>
[global::ProtoBuf.ProtoContract(Name=@"NpcTalkerScriptType")]
public enum NpcTalkerScriptType
{

    /// <summary>
    /// The attribute is split across two lines but is still one ProtoEnum attribute; None at 0 is
    /// what an unassigned script type field holds.
    /// </summary>
    [global::
    ProtoBuf.ProtoEnum(Name = @"NpcTalkerScriptType_None", Value = 0)]
    NpcTalkerScriptType_None = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"NpcTalkerScriptType_Test", Value=1)]
  NpcTalkerScriptType_Test = 1,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcTalkerScriptType_StationFuncDefault", Value=2)]
  NpcTalkerScriptType_StationFuncDefault = 2,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcTalkerScriptType_NpcTalkerScriptMainQuest1015", Value=3)]
  NpcTalkerScriptType_NpcTalkerScriptMainQuest1015 = 3,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcTalkerScriptType_ChoiceMakeDefault", Value=4)]
  NpcTalkerScriptType_ChoiceMakeDefault = 4,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcTalkerScriptType_StationDefault", Value=5)]
  NpcTalkerScriptType_StationDefault = 5,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcTalkerScriptType_GuildBaseSolarSystemSet", Value=6)]
  NpcTalkerScriptType_GuildBaseSolarSystemSet = 6,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcTalkerScriptType_FactionCredit", Value=7)]
  NpcTalkerScriptType_FactionCredit = 7,
  /// <summary>
  /// The buy and sell shop scripts sit next to each other at 8 and 9, the last two real values.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcTalkerScriptType_TradeBuyNpcShop", Value=8)]
  NpcTalkerScriptType_TradeBuyNpcShop = 8,
  [global::ProtoBuf.ProtoEnum(Name=@"NpcTalkerScriptType_TradeSaleNpcShop", Value=9)]
  NpcTalkerScriptType_TradeSaleNpcShop = 9,
  /// <summary>
  /// Max 10 is one past the last script value, 9, so real scripts lie in 1 to 9 once None is
  /// excluded.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"NpcTalkerScriptType_Max", Value=10)]
  NpcTalkerScriptType_Max = 10
}

// <summary>
/// 区域
/// </summary>
[global::ProtoBuf.ProtoContract(Name=@"PlayerRegion")]
public enum PlayerRegion
{
        
  /// <summary>
  /// None at 0 keeps a default-initialized region distinct from every named region.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"PlayerRegion_None", Value=0)]
  PlayerRegion_None = 0,
  /// <summary>
  /// Named regions run contiguously from 1 to 7, with no gaps.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"PlayerRegion_China", Value=1)]
  PlayerRegion_China = 1,
  [global::ProtoBuf.ProtoEnum(Name=@"PlayerRegion_EU", Value=2)]
  PlayerRegion_EU = 2,
  [global::ProtoBuf.ProtoEnum(Name=@"PlayerRegion_US", Value=3)]
  PlayerRegion_US = 3,
  [global::ProtoBuf.ProtoEnum(Name=@"PlayerRegion_JP", Value=4)]
  PlayerRegion_JP = 4,
  [global::ProtoBuf.ProtoEnum(Name=@"PlayerRegion_CR", Value=5)]
  PlayerRegion_CR = 5,
  [global::ProtoBuf.ProtoEnum(Name=@"PlayerRegion_ALB", Value=6)]
  PlayerRegion_ALB = 6,
  [global::ProtoBuf.ProtoEnum(Name=@"PlayerRegion_RUS", Value=7)]
  PlayerRegion_RUS = 7,
  /// <summary>
  /// Max 8 is one past RUS at 7, so a range check of 1 &lt;= value &lt; 8 accepts exactly the named
  /// regions.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"PlayerRegion_Max", Value=8)]
  PlayerRegion_Max = 8
}
        
/// <summary>
/// npc舰长预定义标记
/// </summary>
[global::ProtoBuf.ProtoContract(Name=@"PreDefineNpcCaptainFlag")]
public enum PreDefineNpcCaptainFlag
{
        
  /// <summary>
  /// None is zero, which is both the empty combination with no bits set and the default value of a
  /// field of this type.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"PreDefineNpcCaptainFlag_None", Value=0)]
  PreDefineNpcCaptainFlag_None = 0,
  /// <summary>
  /// Each following member doubles the previous value, from 1 up to 256, so every member owns one
  /// bit and members combine with bitwise OR. For example, RandomName 2 | RandomAge 4 gives 6, and
  /// testing (value &amp; 4) != 0 detects the age bit.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"PreDefineNpcCaptainFlag_RandomSubRank", Value=1)]
  PreDefineNpcCaptainFlag_RandomSubRank = 1,
  [global::ProtoBuf.ProtoEnum(Name=@"PreDefineNpcCaptainFlag_RandomName", Value=2)]
  PreDefineNpcCaptainFlag_RandomName = 2,
  [global::ProtoBuf.ProtoEnum(Name=@"PreDefineNpcCaptainFlag_RandomAge", Value=4)]
  PreDefineNpcCaptainFlag_RandomAge = 4,
  [global::ProtoBuf.ProtoEnum(Name=@"PreDefineNpcCaptainFlag_RandomBirthDay", Value=8)]
  PreDefineNpcCaptainFlag_RandomBirthDay = 8,
  [global::ProtoBuf.ProtoEnum(Name=@"PreDefineNpcCaptainFlag_RandomShipGrowthLine", Value=16)]
  PreDefineNpcCaptainFlag_RandomShipGrowthLine = 16,
  [global::ProtoBuf.ProtoEnum(Name=@"PreDefineNpcCaptainFlag_RandomInitFeats", Value=32)]
  PreDefineNpcCaptainFlag_RandomInitFeats = 32,
  [global::ProtoBuf.ProtoEnum(Name=@"PreDefineNpcCaptainFlag_RandomPersionality", Value=64)]
  PreDefineNpcCaptainFlag_RandomPersionality = 64,
  [global::ProtoBuf.ProtoEnum(Name=@"PreDefineNpcCaptainFlag_RandomGrandFaction", Value=128)]
  PreDefineNpcCaptainFlag_RandomGrandFaction = 128,
  /// <summary>
  /// RandomProfession at 256 is the ninth and highest bit, so combining all nine members gives 511;
  /// this enum has no _Max member.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"PreDefineNpcCaptainFlag_RandomProfession", Value=256)]
  PreDefineNpcCaptainFlag_RandomProfession = 256
}

/// <summary>
/// 职业
/// </summary>
[global::ProtoBuf.ProtoContract(Name=@"ProfessionType")]
public enum ProfessionType
{
        
  /// <summary>
  /// Numbering starts at 1 with no zero member, so default(ProfessionType), which is 0, matches no
  /// named profession.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"ProfessionType_Engineer", Value=1)]
  ProfessionType_Engineer = 1,
  [global::ProtoBuf.ProtoEnum(Name=@"ProfessionType_Scientist", Value=2)]
  ProfessionType_Scientist = 2,
  [global::ProtoBuf.ProtoEnum(Name=@"ProfessionType_Soldier", Value=3)]
  ProfessionType_Soldier = 3,
  [global::ProtoBuf.ProtoEnum(Name=@"ProfessionType_Explorer", Value=4)]
  ProfessionType_Explorer = 4,
  /// <summary>
  /// Max 5 is one past Explorer at 4, so the real professions are exactly 1 to 4.
  /// </summary>
  [global::ProtoBuf.ProtoEnum(Name=@"ProfessionType_Max", Value=5)]
  ProfessionType_Max = 5
}

}
