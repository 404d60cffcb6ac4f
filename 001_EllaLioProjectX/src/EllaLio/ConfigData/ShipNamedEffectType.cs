/*
 * Numbers the named visual effects a ship can show, from None at 0 to 41, with the same value in
 * C# and on the wire. After None, the members run in near alphabetical order of their names. The
 * groups are armor, blink, looping buffs, engine booster, flagship blink, shield, fake jump or
 * fade, and invisibility. A stored number maps back to a name only through these exact values, so
 * the numbering must stay fixed. New names have to take unused numbers rather than being slotted
 * in by name order, which would shift every later value.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ShipNamedEffectType")]
    public enum ShipNamedEffectType
    {
        /// <summary>
        /// None is 0 and so is also what an unset effect type holds.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_None", Value = 0)]
        ShipNamedEffectType_None = 0,
        /// <summary>
        /// The four armor effects take 1 to 4; ArmorResistDown and ArmorResistUp are separate
        /// values, 3 and 4, not one value with a sign.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ArmorOnHit", Value = 1)]
        ShipNamedEffectType_ArmorOnHit = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ArmorRecover", Value = 2)]
        ShipNamedEffectType_ArmorRecover = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ArmorResistDown", Value = 3)]
        ShipNamedEffectType_ArmorResistDown = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ArmorResistUp", Value = 4)]
        ShipNamedEffectType_ArmorResistUp = 4,
        /// <summary>
        /// Blink effects span 5 to 16. Plain, _SuperEquip and Guild forms of the same stage are
        /// distinct values: BlinkCharge is 5, BlinkCharge_SuperEquip is 6 and FlagShipBlinkCharge
        /// is 28. A check for a stage therefore has to list every form it should match.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BlinkCharge", Value = 5)]
        ShipNamedEffectType_BlinkCharge = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BlinkCharge_SuperEquip", Value = 6)]
        ShipNamedEffectType_BlinkCharge_SuperEquip = 6,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BlinkChargeEnd", Value = 7)]
        ShipNamedEffectType_BlinkChargeEnd = 7,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BlinkChargeEndGuild", Value = 8)]
        ShipNamedEffectType_BlinkChargeEndGuild = 8,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BlinkChargeStart", Value = 9)]
        ShipNamedEffectType_BlinkChargeStart = 9,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BlinkChargeStartGuild", Value = 10)]
        ShipNamedEffectType_BlinkChargeStartGuild = 10,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BlinkCharging", Value = 11)]
        ShipNamedEffectType_BlinkCharging = 11,
        /// <summary>
        /// BlinkCharging_Guild keeps an underscore while BlinkChargeEndGuild and
        /// BlinkChargeStartGuild do not, so a name-based lookup must use each spelling exactly.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BlinkCharging_Guild", Value = 12)]
        ShipNamedEffectType_BlinkCharging_Guild = 12,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BlinkEnd", Value = 13)]
        ShipNamedEffectType_BlinkEnd = 13,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BlinkEnd_SuperEquip", Value = 14)]
        ShipNamedEffectType_BlinkEnd_SuperEquip = 14,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BlinkStart", Value = 15)]
        ShipNamedEffectType_BlinkStart = 15,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BlinkStart_SuperEquip", Value = 16)]
        ShipNamedEffectType_BlinkStart_SuperEquip = 16,
        /// <summary>
        /// The looping buffs take 17 to 26, mostly as Down/Up pairs on adjacent values. For
        /// example, attack is 17 for down and 18 for up, and defense is 19 and 20. EnergyDec (23)
        /// and JumpDisturber (24) have no partner.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BuffLoopAttackDown", Value = 17)]
        ShipNamedEffectType_BuffLoopAttackDown = 17,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BuffLoopAttackUp", Value = 18)]
        ShipNamedEffectType_BuffLoopAttackUp = 18,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BuffLoopDefenseDown", Value = 19)]
        ShipNamedEffectType_BuffLoopDefenseDown = 19,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BuffLoopDefenseUp", Value = 20)]
        ShipNamedEffectType_BuffLoopDefenseUp = 20,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BuffLoopElectronicDown", Value = 21)]
        ShipNamedEffectType_BuffLoopElectronicDown = 21,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BuffLoopElectronicUp", Value = 22)]
        ShipNamedEffectType_BuffLoopElectronicUp = 22,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BuffLoopEnergyDec", Value = 23)]
        ShipNamedEffectType_BuffLoopEnergyDec = 23,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BuffLoopJumpDisturber", Value = 24)]
        ShipNamedEffectType_BuffLoopJumpDisturber = 24,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BuffLoopSpeedDown", Value = 25)]
        ShipNamedEffectType_BuffLoopSpeedDown = 25,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_BuffLoopSpeedUp", Value = 26)]
        ShipNamedEffectType_BuffLoopSpeedUp = 26,
        /// <summary>
        /// EngineBooster (27) stands alone between the buff block and the flagship blink block.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_EngineBooster", Value = 27)]
        ShipNamedEffectType_EngineBooster = 27,
        /// <summary>
        /// The three flagship blink stages take 28 to 30, apart from the ship blink stages at 5 to
        /// 16.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_FlagShipBlinkCharge", Value = 28)]
        ShipNamedEffectType_FlagShipBlinkCharge = 28,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_FlagShipBlinkEnd", Value = 29)]
        ShipNamedEffectType_FlagShipBlinkEnd = 29,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_FlagShipBlinkStart", Value = 30)]
        ShipNamedEffectType_FlagShipBlinkStart = 30,
        /// <summary>
        /// Shield effects take 31 to 33 and mirror the armor set, but have no OnHit member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ShieldRecover", Value = 31)]
        ShipNamedEffectType_ShieldRecover = 31,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ShieldResistDown", Value = 32)]
        ShipNamedEffectType_ShieldResistDown = 32,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ShieldResistUp", Value = 33)]
        ShipNamedEffectType_ShieldResistUp = 33,
        /// <summary>
        /// The fake fade and jump effects form in/out pairs at 34 to 37.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ShipFakeFadeIn", Value = 34)]
        ShipNamedEffectType_ShipFakeFadeIn = 34,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ShipFakeFadeOut", Value = 35)]
        ShipNamedEffectType_ShipFakeFadeOut = 35,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ShipFakeJumpIn", Value = 36)]
        ShipNamedEffectType_ShipFakeJumpIn = 36,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ShipFakeJumpOut", Value = 37)]
        ShipNamedEffectType_ShipFakeJumpOut = 37,
        /// <summary>
        /// The invisibility effects take 38 to 41 and keep the spelling Charing in two names, which
        /// any lookup by name must match.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ShipInvisibleCharing", Value = 38)]
        ShipNamedEffectType_ShipInvisibleCharing = 38,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ShipInvisibleCharingInterrupt", Value = 39)]
        ShipNamedEffectType_ShipInvisibleCharingInterrupt = 39,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ShipInvisibleEnd", Value = 40)]
        ShipNamedEffectType_ShipInvisibleEnd = 40,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipNamedEffectType_ShipInvisibleStart", Value = 41)]
        ShipNamedEffectType_ShipInvisibleStart = 41,
    }
}
