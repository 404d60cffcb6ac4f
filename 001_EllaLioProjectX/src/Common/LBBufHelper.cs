/*
 * Derives per-instance numbers for buffs from their config rows and from the affected ship's
 * properties. CalcBufLifeTime and the teleport cooldown method turn config values into a uint
 * lifetime by multiplying in (1 - property) factors. CalcBufInstanceParam maps a buff type,
 * together with the equipment that applied it, to the property id the buff feeds and to its
 * magnitude. Where a method accepts a config row, it uses a row the caller passes in and otherwise
 * looks one up through ConfigDataHelper.ConfigDataLoader, so callers that already hold the row
 * skip the lookup. No state is kept between calls.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.PropertiesCalculater;
using System;

namespace EllaLio.ProjectX.Common
{
    public static class LBBufHelper
    {
        /// <summary>
        /// Starts from the config LifeTime, applies the optional teleport fatigue factor for
        /// flagships, then the debuff multiplier, and truncates to uint. For example, LifeTime
        /// 10000 with fatigue property 0.3 and debuff property 0.2 gives 10000 * 0.7 * 0.8 = 5600.
        /// </summary>
        public static uint CalcBufLifeTime(int bufId, ILBSpaceTarget target, ConfigDataBufInfo bufConfInfo = null)
        {
            // A passed-in row wins, and the lookup by bufId runs only when the argument is null,
            // so a supplied row is expected to describe bufId.
            bufConfInfo = bufConfInfo ?? ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(bufId);
            float result = bufConfInfo.LifeTime;
            // Fatigue shortening applies only when the target is both a player ship and a
            // flagship, and only to buf ids listed in that flagship's TeleportFatigueBufId.
            if (target.IsPlayerShip() && target is ILBInSpaceFlagShip)
            {
                var flagShip = target as ILBInSpaceFlagShip;
                var shipConf = flagShip.GetShipConfInfo();
                var flagShipConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataFlagShipRelativeData(shipConf.RelativeFlagShipDataId);
                if(flagShipConf != null && flagShipConf.TeleportFatigueBufId.Contains(bufId))
                {
                    float tempCoor = flagShip.CalcPropertiesById(PropertiesId.PropertiesId_FlagShipMoveDisableTimeAfterTeleportMulti_NS);
                    // The factor is floored at 0.0001 so a property of 1 or more never zeroes or
                    // flips the lifetime. LifeTime 10000 with property 0.3 gives 7000, and with
                    // property 1.5 it gives 10000 * 0.0001 = 1.
                    result *= Math.Max(1 - tempCoor, 0.0001f);
                }
            }

            float multiCoor = 0;
            // Only debuffs on an ILBInSpaceShip are scaled; a bonus above 1 would make the product
            // negative, so it is held at 0 before the uint cast.
            if (LBBufBase.IsDebuf(bufConfInfo) && target is ILBInSpaceShip)
            {
                multiCoor = ((ILBInSpaceShip)target).CalcPropertiesById(PropertiesId.PropertiesId_DebuffLifeTimeMulti_NS);
            }

            // Continuing the example, a debuff multiplier of 0.2 turns 7000 into 5600. The cast
            // truncates any fraction, so 5600.9 would become 5600.
            return (uint)Math.Max(result * (1 - multiCoor), 0f);
        }

        /// <summary>
        /// Cooldown grows linearly with jump distance from the flagship's
        /// InterstellarTeleportCDParam, shortened by a flagship property with the same 0.0001 floor
        /// as the fatigue case.
        /// </summary>
        public static uint CalcBufLifeTime4FlagShipTeleportCDBuf(ILBInSpaceFlagShip flagShip,double jumpDistance)
        {
            var flagShipConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataFlagShipRelativeData(flagShip.GetShipConfInfo().RelativeFlagShipDataId);
            // For example, InterstellarTeleportCDParam 2 and jumpDistance 3.5 give 2 * 3.5 * 1000
            // = 7000.
            double result = flagShipConf.InterstellarTeleportCDParam * jumpDistance * 1000;
            float tempCoor = flagShip.CalcPropertiesById(PropertiesId.PropertiesId_FlagShipTeleportDisableTimeAfterTeleportMulti_NS);
            // A property of 0.25 cuts 7000 to 5250, and the uint cast then drops any fraction.
            result *= Math.Max(1 - tempCoor, 0.0001f);
            return (uint)result;
        }

        /// <summary>
        /// 计算DynamicBuf属性参数
        /// </summary>
        public static void CalcBufInstanceParam(int bufId, EquipType equipType, PropertiesCalculaterBase propertiesCalc, out float bufInstanceParam, out PropertiesId propertiesId, ConfigDataBufInfo bufConfInfo = null)
        {
            // Outputs start as PropertiesId_Max and 0. The default branch keeps PropertiesId_Max,
            // which is how a caller can tell that the buff type has no mapped property.
            propertiesId = PropertiesId.PropertiesId_Max;
            bufInstanceParam = 0;
            bufConfInfo = bufConfInfo ?? ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(bufId);
            switch (bufConfInfo.Type)
            {
                // Types like this map one-to-one to a property id and pass BufParam1 through
                // unchanged.
                case BufType.BufType_DOTShield:
                    propertiesId = PropertiesId.PropertiesId_DOTShieldAmount;
                    bufInstanceParam = bufConfInfo.BufParam1;
                    break;
                case BufType.BufType_DOTArmor:
                    propertiesId = PropertiesId.PropertiesId_DOTArmorAmount;
                    bufInstanceParam = bufConfInfo.BufParam1;
                    break;
                case BufType.BufType_HOTArmor:
                    propertiesId = PropertiesId.PropertiesId_HOTArmorAmount;
                    bufInstanceParam = bufConfInfo.BufParam1;
                    break;
                case BufType.BufType_DOTSuperWeaponEnergy:
                    propertiesId = PropertiesId.PropertiesId_DOTSuperWeaponEnergyAmount;
                    bufInstanceParam = bufConfInfo.BufParam1;
                    break;
                case BufType.BufType_HOTSuperWeaponEnergy:
                    propertiesId = PropertiesId.PropertiesId_HOTSuperWeaponEnergyAmount;
                    bufInstanceParam = bufConfInfo.BufParam1;
                    break;
                case BufType.BufType_DOTEnergyPercent:
                    // Only energy-drain equipment with a calculator combines BufParam1 with the
                    // source's Energy_Max through Formula.CalcCommonFormulaForMultiAndAdd. Every
                    // other case, including a null calculator, uses BufParam1 as it is, under the
                    // same property id.
                    if (equipType == EquipType.EquipType_EnergyDec)
                    {
                        propertiesId = PropertiesId.PropertiesId_EnergyDecOnceDamageAmount_Base;
                        if (propertiesCalc != null)
                        {
                            bufInstanceParam = Formula.CalcCommonFormulaForMultiAndAdd(bufConfInfo.BufParam1, 0, 0, propertiesCalc.CalcPropertiesById((int)PropertiesId.PropertiesId_Energy_Max), 0, 1, 1);
                        }
                        else
                        {
                            bufInstanceParam = bufConfInfo.BufParam1;
                        }
                    }
                    else
                    {
                        propertiesId = PropertiesId.PropertiesId_EnergyDecOnceDamageAmount_Base;
                        bufInstanceParam = bufConfInfo.BufParam1;
                    }
                    break;
                case BufType.BufType_HOTShield:
                    // The property id depends on the source equipment. Equipment other than the
                    // two shield repairers falls back to the shield repairer id with the raw
                    // BufParam1.
                    switch (equipType)
                    {
                        case EquipType.EquipType_ShieldRepairer:
                            propertiesId = PropertiesId.PropertiesId_ShieldRepairerOnceRepairAmount_Base;
                            if (propertiesCalc != null)
                            {
                                // Local shield repair feeds base shield, the flagship bonus, the
                                // shield bonus coefficient and equipment efficiency into the
                                // formula, all read from the given calculator.
                                bufInstanceParam = Formula.CalcCommonFormulaForMultiAndAdd(bufConfInfo.BufParam1, 0, 0,
                                    propertiesCalc.CalcPropertiesById((int)PropertiesId.PropertiesId_Shield_Base),
                                    propertiesCalc.CalcPropertiesById((int)PropertiesId.PropertiesId_HOTShieldAmount_FlagShip),
                                    propertiesCalc.CalcPropertiesById((int)PropertiesId.PropertiesId_Shield_BonusCoefficient),
                                    propertiesCalc.CalcPropertiesById((int)PropertiesId.PropertiesId_EquipEfficiencyBonus));
                            }
                            else
                            {
                                bufInstanceParam = bufConfInfo.BufParam1;
                            }
                            break;
                        case EquipType.EquipType_RemoteShieldRepairer:
                            propertiesId = PropertiesId.PropertiesId_RemoteShieldRepairerOnceRepairAmount_Base;
                            if (propertiesCalc != null)
                            {
                                // The remote variant reads its own extra amounts and passes a
                                // literal 1 where the local case passes the shield bonus
                                // coefficient.
                                bufInstanceParam = Formula.CalcCommonFormulaForMultiAndAdd(bufConfInfo.BufParam1, 0, 0,
                                    propertiesCalc.CalcPropertiesById((int)PropertiesId.PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_Base),
                                    propertiesCalc.CalcPropertiesById((int)PropertiesId.PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_FlagShip),
                                    1,
                                    propertiesCalc.CalcPropertiesById((int)PropertiesId.PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_Gulid));
                            }
                            else
                            {
                                bufInstanceParam = bufConfInfo.BufParam1;
                            }
                            break;
                        default:
                            propertiesId = PropertiesId.PropertiesId_ShieldRepairerOnceRepairAmount_Base;
                            bufInstanceParam = bufConfInfo.BufParam1;
                            break;
                    }
                    break;
                // Both energy buff types share this mapping, and the equipment type picks the
                // property id in the same way as for shields.
                case BufType.BufType_HOTEnergy:
                case BufType.BufType_HOTEnergyPercent:
                    switch (equipType)
                    {
                        case EquipType.EquipType_ExtraEnergyPackage:
                            propertiesId = PropertiesId.PropertiesId_ExtraEnergyPackageOnceRepairAmount_Base;
                            if (propertiesCalc != null)
                            {
                                bufInstanceParam = Formula.CalcCommonFormulaForMultiAndAdd(bufConfInfo.BufParam1, 0, 0,
                                    propertiesCalc.CalcPropertiesById((int)PropertiesId.PropertiesId_ExtraEnergyPackageOnceRepairExtraAmount_Base),
                                    0,
                                    1,
                                    propertiesCalc.CalcPropertiesById((int)PropertiesId.PropertiesId_ExtraEnergyPackageOnceRepairExtraAmount_Gulid));
                            }
                            else
                            {
                                bufInstanceParam = bufConfInfo.BufParam1;
                            }
                            break;
                        case EquipType.EquipType_RemoteEnergyRepairer:
                            propertiesId = PropertiesId.PropertiesId_RemoteEnergyRepairerOnceRepairAmount_Base;
                            if (propertiesCalc != null)
                            {
                                // Only the base extra amount enters the formula here, with 0 and
                                // two literal 1s in the remaining slots where the extra energy
                                // package passes a guild term.
                                bufInstanceParam = Formula.CalcCommonFormulaForMultiAndAdd(bufConfInfo.BufParam1, 0, 0,
                                    propertiesCalc.CalcPropertiesById((int)PropertiesId.PropertiesId_RemoteEnergyRepairerOnceRepairExtraAmount_Base),
                                    0,
                                    1,
                                    1);
                            }
                            else
                            {
                                bufInstanceParam = bufConfInfo.BufParam1;
                            }
                            break;
                        default:
                            propertiesId = PropertiesId.PropertiesId_ExtraEnergyPackageOnceRepairAmount_Base;
                            bufInstanceParam = bufConfInfo.BufParam1;
                            break;
                    }
                    break;
                case BufType.BufType_ShieldEx:
                    propertiesId = PropertiesId.PropertiesId_ShieldExAmount;
                    bufInstanceParam = bufConfInfo.BufParam1;
                    break;
                case BufType.BufType_ArmorEx:
                    propertiesId = PropertiesId.PropertiesId_ArmorExAmount;
                    bufInstanceParam = bufConfInfo.BufParam1;
                    break;
                case BufType.BufType_WeaponEquipCDSpeedUpByKillTarget:
                    propertiesId = PropertiesId.PropertiesId_WeaponEquipCDSpeedUpAmount;
                    bufInstanceParam = bufConfInfo.BufParam1;
                    break;
                // All four percentage shield and armor types write to one shared property id.
                case BufType.BufType_DOTShieldPercent:
                case BufType.BufType_DOTArmorPercent:
                case BufType.BufType_HOTShieldPercent:
                case BufType.BufType_HOTArmorPercent:
                    propertiesId = PropertiesId.PropertiesId_ArmorShieldPercentAmount;
                    bufInstanceParam = bufConfInfo.BufParam1;
                    break;
                default:
                    // Unmapped types still return BufParam1, with propertiesId left at
                    // PropertiesId_Max.
                    bufInstanceParam = bufConfInfo.BufParam1;
                    break;
            }
        }
    }
}
