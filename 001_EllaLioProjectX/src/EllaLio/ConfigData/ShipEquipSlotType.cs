/*
 * Numbers the kinds of ship equipment slot from 0 to 11, with the same values in C# and on the
 * wire. Members 0 to 9 carry the ShipEquipSlotType_ prefix, and Weapon0 (10) and None (11) follow
 * without it.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ShipEquipSlotType")]
    public enum ShipEquipSlotType
    {
        /// <summary>
        /// High is 0, so an unset slot type reads as a high slot, not as None.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipEquipSlotType_High", Value = 0)]
        ShipEquipSlotType_High = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipEquipSlotType_Middle", Value = 1)]
        ShipEquipSlotType_Middle = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipEquipSlotType_Low", Value = 2)]
        ShipEquipSlotType_Low = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipEquipSlotType_NormalAttack", Value = 3)]
        ShipEquipSlotType_NormalAttack = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipEquipSlotType_DefaultBooster", Value = 4)]
        ShipEquipSlotType_DefaultBooster = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipEquipSlotType_DefaultRepairer", Value = 5)]
        ShipEquipSlotType_DefaultRepairer = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipEquipSlotType_DefaultTactical", Value = 6)]
        ShipEquipSlotType_DefaultTactical = 6,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipEquipSlotType_Super", Value = 7)]
        ShipEquipSlotType_Super = 7,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipEquipSlotType_ShipWeapon", Value = 8)]
        ShipEquipSlotType_ShipWeapon = 8,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipEquipSlotType_LowEnergyWeapon", Value = 9)]
        ShipEquipSlotType_LowEnergyWeapon = 9,
        /// <summary>
        /// Weapon0 is a separate value, 10, from ShipEquipSlotType_ShipWeapon (8); a test for one
        /// does not match the other.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"Weapon0", Value = 10)]
        Weapon0 = 10,
        /// <summary>
        /// None is the last value, 11, not 0, so an empty slot has to be set explicitly.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"None", Value = 11)]
        None = 11,
    }
}
