/*
 * Computes display and preview figures for a weapon or equipment slot group of a ship, using no
 * combat state: fire range, damage split, hit and critical rates, cooldowns, CPU, power, energy
 * and fuel costs, shield repair speed and buff previews. Most public calculations first ask the
 * static slot group whether it holds a weapon, an equipment or a launchable equipment. They then
 * pick a PropertiesId by weapon category, or by item type and config id, and read it through the
 * inherited CalcPropertiesById. That lookup draws on two overrides at the end of the class, which
 * pull local values from weapon, equipment and ammo config, and on the owner ship's property
 * calculator as the global source. Fuel costs, laser and drone damage data and buff parameters
 * come straight from ConfigDataLoader tables.
 */
using System;
using System.Runtime.CompilerServices;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Weapon or equipment group built only from a static slot group and its owner ship; every
    /// figure is derived from those two and from config tables.
    /// </summary>
    [Serializable()]
    public class LBFakeInspaceWeaponEquipGroup : LBWeaponEquipGroupBase
    {
        /// <summary>
        /// Owner ship; it supplies the global property calculator and, for percent energy costs,
        /// the ship's energy value.
        /// </summary>
        protected ILBStaticShip m_ownerShip;
        /// <summary>
        /// Static slot group; it answers weapon or equipment, weapon category, item type, config
        /// ids and ammo, and almost every method reads it.
        /// </summary>
        protected LBStaticWeaponEquipSlotGroup m_staticGroup;

        // Inspaceship Weapon Only
        public LBFakeInspaceWeaponEquipGroup(ILBStaticShip ownerShip, LBStaticWeaponEquipSlotGroup staticGroup)
        {
            // Neither argument is checked here; both must be non-null, because the property
            // overrides and most calculations dereference them.
            m_ownerShip = ownerShip;
            m_staticGroup = staticGroup;
        }

        /// <summary>
        /// Fuel cost comes from the flagship relative-info tables, not from the property
        /// calculator: a weapon looks up its row by FlagShipWeaponRelativeId in its weapon config,
        /// and an equipment by FlagShipEquipRelativeId. The weapon test runs first, so a group
        /// answering true to both is treated as a weapon. A missing row, or a group that is
        /// neither, falls through to 0.
        /// </summary>
        public override float CalcLaunchFuelCost()
        {
            if (IsWeapon())
            {
                ConfigDataFlagShipWeaponRelativeInfo relativeInfo = ConfigDataHelper.ConfigDataLoader.
                    GetConfigDataFlagShipWeaponRelativeInfo(GetConfInfo<ConfigDataWeaponInfo>().FlagShipWeaponRelativeId);

                if (relativeInfo != null)
                {
                    return relativeInfo.LaunchCostFuel;
                }
            }
            else if (IsEquip())
            {
                ConfigDataFlagShipEquipRelativeInfo relativeInfo = ConfigDataHelper.ConfigDataLoader.
                    GetConfigDataFlagShipEquipRelativeInfo(GetConfInfo<ConfigDataShipEquipInfo>().FlagShipEquipRelativeId);

                if (relativeInfo != null)
                {
                    return relativeInfo.LaunchCostFuel;
                }
            }

            return 0;
        }

        /// <summary>
        /// IsWeapon, IsEquip and GetConfInfo forward to the static slot group, which this class
        /// uses for item kind and config.
        /// </summary>
        public bool IsWeapon()
        {
            return m_staticGroup.IsWeapon();
        }

        public bool IsEquip()
        {
            return m_staticGroup.IsEquip();
        }

        /// <summary>
        /// T selects which config record to fetch; this class passes ConfigDataWeaponInfo for
        /// weapons, and ConfigDataShipEquipInfo or ConfigDataShipTacticalEquipInfo for equipment.
        /// </summary>
        public T GetConfInfo<T>() where T : class
        {
            return m_staticGroup.GetConfInfo<T>();
        }

        /// <summary>
        /// The global values that CalcPropertiesById combines with local config are taken from the
        /// owner ship's calculator, so this group sees the ship's properties.
        /// </summary>
        protected override LogicBlockCompPropertiesCalc GetGlobalLogicBlockCompPropertiesCalc()
        {
            // Inspaceship Weapon Only
            return m_ownerShip.GetLBPropertiesCalc();
        }

        /// <summary>
        /// Creates the non-caching calculator stored in m_propertiesCalc; SetPropertiesDirty and
        /// CalcBufInstanceParam use that field, so this must have run before either is called.
        /// </summary>
        protected override void InitPropertiesCalculater()
        {
            // Fake Device No Need Cache Now ,May Change In Future
            m_propertiesCalc = new PropertiesCalculaterNoCache();
        }

        /// <summary>
        /// Forwards the dirty mark to the calculator created in InitPropertiesCalculater.
        /// </summary>
        public void SetPropertiesDirty()
        {
            m_propertiesCalc.SetDirty();
        }

        /// <summary>
        /// Energy to activate an equipment group: the final energy cost property from
        /// CalcLaunchEnergyCost, or 0 when the group is not launchable equipment, which covers
        /// weapons too.
        /// </summary>
        public float CalcActiveEquipGroupCostEnergy()
        {
            if (!m_staticGroup.IsLaunchableEquip())
                return 0;

            float costEnergy = CalcLaunchEnergyCost();
            return costEnergy;
        }

        public float CalcActiveEquipGroupRoundCD()
        {
            if (!m_staticGroup.IsLaunchableEquip())
                return 0;

            return 0;
        }

        /// <summary>
        /// Same energy property as CalcActiveEquipGroupCostEnergy, but gated on the group being a
        /// weapon instead.
        /// </summary>
        public float CalcWeaponGroupCostEnergy()
        {
            if (!m_staticGroup.IsWeapon())
                return 0;

            float costEnergy = CalcLaunchEnergyCost();
            return costEnergy;
        }

        /// <summary>
        /// Weapon takes precedence over launchable equipment; any other group, including
        /// non-launchable equipment, has no range and gets 0.
        /// </summary>
        protected override float CalcFireRangeMax()
        {
            if (m_staticGroup.IsWeapon())
            {
                return CalcWeaponFireRangeMax();
            }
            else if (m_staticGroup.IsLaunchableEquip())
            {
                return CalcEquipFireRangeMax();
            }

            return 0;
        }

        /// <summary>
        /// Splits ammo damage into heat, kinetic and electric shares: heat and kinetic are read per
        /// weapon category, and electric is whatever remains of 1.
        /// </summary>
        public void GetWeaponGroupAmmoDamageCompose(out float heatDamageCompose, out float kiniticDamageCompose
            , out float electricDamageCompose)
        {
            heatDamageCompose = CalcDamageComposeHeat();
            kiniticDamageCompose = CalcDamageComposeKinetic();
            // Shares are truncated to whole ten-thousandths before subtracting, so the remainder
            // is exact at that step; e.g. heat 0.25 and kinetic 0.5 give (10000 - 2500 - 5000) /
            // 10000 = 0.25.
            electricDamageCompose = (10000 - (int)(heatDamageCompose * 10000) - (int)(kiniticDamageCompose * 10000)) / 10000f;
            // When heat and kinetic add up to more than 1, e.g. 0.6 and 0.6 giving -0.2, only the
            // electric share is clamped to 0; heat and kinetic are returned as read.
            if (electricDamageCompose < 0f)
            {
                electricDamageCompose = 0.0f;
            }
        }

        /// <summary>
        /// DPS is computed by ShipViewPropertiesHelper from the static slot group alone, not
        /// through this group's own property calculator.
        /// </summary>
        public float CalcWeaponGroupDPS()
        {
            return ((ShipViewPropertiesHelper.CalcStaticWeaponGroupDPS(m_staticGroup)));
        }

        /// <summary>
        /// This and the hit, reload and next-wave methods below return 0 for non-weapons before
        /// reaching their per-category lookups.
        /// </summary>
        public float CalcWeaponGroupCriticalRate()
        {
            if (!m_staticGroup.IsWeapon())
                return 0;

            return CalcCriticalRate();
        }

        /// <summary>
        /// Laser and missile read no hit property and report 1 here.
        /// </summary>
        public float CalcWeaponGroupHitRate()
        {
            if (!m_staticGroup.IsWeapon())
                return 0;

            return CalcHitRateFinal();
        }

        public float CalcWeaponGroupAmmoReloadTime()
        {
            if (!m_staticGroup.IsWeapon())
                return 0;

            return CalcReloadAmmoCD();
        }

        /// <summary>
        /// Uses CalcGroupCD, not CalcWaveCD, so the value is the group cooldown floored at 1000.
        /// </summary>
        public float CalcWeaponGroupCD4NextWave()
        {
            if (!m_staticGroup.IsWeapon())
                return 0;

            return CalcGroupCD();
        }

        /// <summary>
        /// Returns 1 for a shield repairer equipment and 0 for any other group; no property is
        /// read.
        /// </summary>
        public float CalcShieldRepairerEfficiency()
        {
            if (!m_staticGroup.IsEquip())
                return 0.0f;

            ConfigDataShipEquipInfo confInfo = this.m_staticGroup.GetConfInfo<ConfigDataShipEquipInfo>();

            if (confInfo.Type != EquipType.EquipType_ShieldRepairer)
            {
                return 0.0f;
            }

            float effect = 1f;

            return effect;
        }

        public float CalcArmorRepairerEfficiency()
        {
            if (!m_staticGroup.IsEquip())
                return 0.0f;

            return 0.0f;
        }

        /// <summary>
        /// Reads the per-item CPU final property chosen by item type and config id; groups that are
        /// neither weapon nor equipment cost 0.
        /// </summary>
        public float CalcTotalCPUCost()
        {
            if (!m_staticGroup.IsEquip() && !m_staticGroup.IsWeapon())
                return 0.0f;

            return CalcSingleWeaponEquipCPUCost();
        }

        /// <summary>
        /// Power counterpart of CalcTotalCPUCost, with the same 0 for groups that are neither
        /// weapon nor equipment.
        /// </summary>
        public float CalcTotalPowerCost()
        {
            if (!m_staticGroup.IsEquip() && !m_staticGroup.IsWeapon())
                return 0.0f;

            return CalcSingleWeaponEquipPowerCost();
        }

        /// <summary>
        /// Sums, over the BufType_HOTShield buffs in the equipment's BufIdList, each buff's
        /// parameter scaled by how many group cooldowns fit into its lifetime. Only shield
        /// repairers whose function type is AttachBuf2Self qualify; any other group, or a missing
        /// equipment config, gives 0.
        /// </summary>
        public float CalcShieldRepairSpeed()
        {
            float result = 0.0f;

            EllaLio.ConfigData.ConfigDataShipEquipInfo equipInfo = m_staticGroup.GetConfInfo<EllaLio.ConfigData.ConfigDataShipEquipInfo>();

            if (equipInfo == null)
                return 0.0f;

            if (equipInfo.Type != EquipType.EquipType_ShieldRepairer)
                return 0f;

            if (equipInfo.FunctionType != EquipFunctionType.EquipFunctionType_AttachBuf2Self)
                return 0f;

            // CalcGroupCD never returns less than 1000, so the division in the loop cannot be by
            // zero.
            uint deltaTime = CalcGroupCD();
            int index = 0;
            // Skipped entries still advance index, because the increment runs before the checks; a
            // missing buff config or a non-HOTShield buff therefore keeps later positions aligned.
            foreach (int bufID in equipInfo.BufIdList)
            {
                int bufIndex = index++;
                ConfigDataBufInfo bufInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(bufID);
                if (bufInfo == null)
                    continue;

                if (bufInfo.Type != BufType.BufType_HOTShield)
                    continue;

                uint totalTime = bufInfo.LifeTime;

                PropertiesId bufParamPropertiesId = default(PropertiesId);
                // The index follows each buff's position in BufIdList, and
                // CalcDestEffectPreviewBufParamByIndex reads BufIdList by that same index.
                float bufExternalValue = CalcDestEffectPreviewBufParamByIndex(bufIndex, out bufParamPropertiesId);

                // Each qualifying buff adds value × lifetime / cooldown; e.g. a parameter of 50
                // with LifeTime 3000 and a group cooldown of 1500 adds 50 × 3000 / 1500 = 100.
                result += bufExternalValue * totalTime / deltaTime;
            }

            return result;
        }

        /// <summary>
        /// Static form that forwards to LBTacticalEquipGroupBase with the group and config passed
        /// explicitly.
        /// </summary>
        public static float CalcEffectPreviewPropertiesById(LBTacticalEquipGroupBase tacticalEquipGroup
            , EllaLio.ConfigData.ConfigDataShipTacticalEquipInfo confInfo
            , PropertiesId propertiesId)
        {
            return LBTacticalEquipGroupBase.CalcEffectPreviewPropertiesById(tacticalEquipGroup, confInfo, propertiesId);
        }

        /// <summary>
        /// Builds a preview value starting from null. First, if the tactical equipment config
        /// defines a buff value for this id, CalcPropertiesWithInternalValue folds it in. Then, for
        /// ids that are not base or multi ids, the group's own computed value is folded in. If
        /// neither step applied, the result is 0.
        /// </summary>
        public float CalcEffectPreviewPropertiesById(PropertiesId propertiesId)
        {
            float? result = null;

            float externalValue = 0.0f;
            if (WeaponEquipConfigPropertiesHelper.GetBufPropertyFromConfigData4TacticalEquip(m_staticGroup.GetConfInfo<EllaLio.ConfigData.ConfigDataShipTacticalEquipInfo>(),
                propertiesId, out externalValue))
            {
                result = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(propertiesId, result, externalValue);
            }

            if (!PropertiesCalculater.IsBaseOrMultiPropertiesId(propertiesId))
            {
                result = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(
                    propertiesId, result, this.CalcPropertiesById(propertiesId));
            }

            return result == null ? 0.0f : (float)result;
        }

        /// <summary>
        /// Static form that forwards to LBTacticalEquipGroupBase with the config passed in.
        /// </summary>
        public static float CalcEffectPreviewBufParamByIndex(EllaLio.ConfigData.ConfigDataShipTacticalEquipInfo confInfo
            , int index, out PropertiesId bufParamPropertiesId)
        {
            return LBTacticalEquipGroupBase.CalcEffectPreviewBufParamByIndex(confInfo, index, out bufParamPropertiesId);
        }

        /// <summary>
        /// Reads the tactical equipment config's BufIdList at index. PropertiesId_Max marks "no
        /// parameter" and is set before the bounds check, so the out value is defined on every
        /// return. An index at or past Count, or a buff that yields no parameter id, gives 0.
        /// </summary>
        public float CalcEffectPreviewBufParamByIndex(int index, out PropertiesId bufParamPropertiesId)
        {
            EllaLio.ConfigData.ConfigDataShipTacticalEquipInfo confInfo = m_staticGroup.GetConfInfo<EllaLio.ConfigData.ConfigDataShipTacticalEquipInfo>();

            bufParamPropertiesId = EllaLio.ConfigData.PropertiesId.PropertiesId_Max;
            if (index >= confInfo.BufIdList.Count)
            {
                return 0.0f;
            }

            float bufInstanceParam;
            CalcBufInstanceParam(confInfo.BufIdList[index], out bufInstanceParam, out bufParamPropertiesId);
            // CalcBufInstanceParam reports PropertiesId_Max when the buff has no parameter tied to
            // a property; such a buff returns 0 whatever bufInstanceParam holds.
            if (bufParamPropertiesId != EllaLio.ConfigData.PropertiesId.PropertiesId_Max)
            {
                return bufInstanceParam;
            }
            else
            {
                return 0.0f;
            }
        }

        /// <summary>
        /// Static form that forwards to LBEquipGroupBase with the equipment config passed in.
        /// </summary>
        public static float CalcSelfEffectPreviewPropertiesById(EllaLio.ConfigData.ConfigDataShipEquipInfo confInfo
            , PropertiesId propertiesId)
        {
            return LBEquipGroupBase.CalcSelfEffectPreviewPropertiesById(confInfo, propertiesId);
        }

        /// <summary>
        /// Same two-step fold as CalcEffectPreviewPropertiesById, but the first step reads the
        /// self-buff data of the equipment config through GetSelfBufPropertyFromConfigData4Equip.
        /// </summary>
        public float CalcSelfEffectPreviewPropertiesById(PropertiesId propertiesId)
        {
            float? result = null;

            float externalValue = 0.0f;

            if (WeaponEquipConfigPropertiesHelper.GetSelfBufPropertyFromConfigData4Equip(m_staticGroup.GetConfInfo<EllaLio.ConfigData.ConfigDataShipEquipInfo>(),
                propertiesId, out externalValue))
            {
                result = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(propertiesId, result, externalValue);
            }

            if (!PropertiesCalculater.IsBaseOrMultiPropertiesId(propertiesId))
            {
                result = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(
                    propertiesId, result, this.CalcPropertiesById(propertiesId));
            }

            return result == null ? 0.0f : (float)result;
        }

        /// <summary>
        /// Static form that forwards to LBEquipGroupBase with the equipment config passed in.
        /// </summary>
        public static float CalcSelfEffectPreviewBufParamByIndex(EllaLio.ConfigData.ConfigDataShipEquipInfo confInfo
            , int index, out PropertiesId bufParamPropertiesId)
        {
            return LBEquipGroupBase.CalcSelfEffectPreviewBufParamByIndex(confInfo, index, out bufParamPropertiesId);
        }

        /// <summary>
        /// Same lookup as the tactical variant, but over the equipment config's SelfBufIdList.
        /// </summary>
        public float CalcSelfEffectPreviewBufParamByIndex(int index, out PropertiesId bufParamPropertiesId)
        {
            EllaLio.ConfigData.ConfigDataShipEquipInfo confInfo = m_staticGroup.GetConfInfo<EllaLio.ConfigData.ConfigDataShipEquipInfo>();

            bufParamPropertiesId = EllaLio.ConfigData.PropertiesId.PropertiesId_Max;
            if (index >= confInfo.SelfBufIdList.Count)
            {
                return 0.0f;
            }

            float bufInstanceParam;
            CalcBufInstanceParam(confInfo.SelfBufIdList[index], out bufInstanceParam, out bufParamPropertiesId);
            if (bufParamPropertiesId != EllaLio.ConfigData.PropertiesId.PropertiesId_Max)
            {
                return bufInstanceParam;
            }
            else
            {
                return 0.0f;
            }
        }

        /// <summary>
        /// Same two-step fold again, with the first step taken from the destination buff data of
        /// the equipment config through GetDestBufPropertyFromConfigData4Equip.
        /// </summary>
        public float CalcDestEffectPreviewPropertiesById(PropertiesId propertiesId)
        {
            float? result = null;

            float externalValue = 0.0f;

            if (WeaponEquipConfigPropertiesHelper.GetDestBufPropertyFromConfigData4Equip(m_staticGroup.GetConfInfo<EllaLio.ConfigData.ConfigDataShipEquipInfo>(),
                propertiesId, out externalValue))
            {
                result = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(propertiesId, result, externalValue);
            }

            if (!PropertiesCalculater.IsBaseOrMultiPropertiesId(propertiesId))
            {
                result = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(
                    propertiesId, result, this.CalcPropertiesById(propertiesId));
            }

            return result == null ? 0.0f : (float)result;
        }

        /// <summary>
        /// Same pattern over the equipment config's BufIdList; an index at or past Count gives 0
        /// with PropertiesId_Max.
        /// </summary>
        public float CalcDestEffectPreviewBufParamByIndex(int index, out PropertiesId bufParamPropertiesId)
        {
            EllaLio.ConfigData.ConfigDataShipEquipInfo confInfo = m_staticGroup.GetConfInfo<EllaLio.ConfigData.ConfigDataShipEquipInfo>();

            bufParamPropertiesId = EllaLio.ConfigData.PropertiesId.PropertiesId_Max;
            if (index >= confInfo.BufIdList.Count)
            {
                return 0.0f;
            }

            float bufInstanceParam;
            CalcBufInstanceParam(confInfo.BufIdList[index], out bufInstanceParam, out bufParamPropertiesId);
            if (bufParamPropertiesId != EllaLio.ConfigData.PropertiesId.PropertiesId_Max)
            {
                return bufInstanceParam;
            }
            else
            {
                return 0.0f;
            }
        }

        /// <summary>
        /// Maps the four blink and invisibility _Final ids to their _Base counterparts and returns
        /// any other id unchanged.
        /// </summary>
        static private EllaLio.ConfigData.PropertiesId GetEquipPreviewPropertiesBaseByPropertiesFinal(
            EllaLio.ConfigData.PropertiesId propertiesId)
        {
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_BlinkExecutorDelay_Final:
                    return PropertiesId.PropertiesId_BlinkExecutorDelay_Base;
                case PropertiesId.PropertiesId_InvisibilityDelay_Final:
                    return PropertiesId.PropertiesId_InvisibilityDelay_Base;
                case PropertiesId.PropertiesId_InvisibilityRoundCostEnergy_Final:
                    return PropertiesId.PropertiesId_InvisibilityRoundCostEnergy_Base;
                case PropertiesId.PropertiesId_BlinkExecutorJumpDistance_Final:
                    return PropertiesId.PropertiesId_BlinkExecutorJumpDistance_Base;
                default:
                    return propertiesId;
            }
        }

        /// <summary>
        /// The fire range id is chosen by the static group's item type and config id, so weapons
        /// and equipment each resolve to their own range property.
        /// </summary>
        public float CalcWeaponFireRangeMax()
        {
            return (CalcPropertiesById(LBStaticWeaponEquipSlotGroup.GetPropertiesIdForFireRangeFinal(
                m_staticGroup.GetItemType(), m_staticGroup.GetItemConfId())));
        }

        /// <summary>
        /// Repeats the launchable check, so a direct call on any other group also returns 0.
        /// </summary>
        protected float CalcEquipFireRangeMax()
        {
            if (!m_staticGroup.IsLaunchableEquip())
                return 0;

            return (CalcPropertiesById(LBStaticWeaponEquipSlotGroup.GetPropertiesIdForFireRangeFinal(
                m_staticGroup.GetItemType(), m_staticGroup.GetItemConfId())));
        }

        /// <summary>
        /// Heat share of ammo damage, read from the category's _Base occupancy property;
        /// NormalAttack and any other unlisted category give 0.
        /// </summary>
        protected float CalcDamageComposeHeat()
        {
            switch (m_staticGroup.GetWeaponCategory())
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_RailgunAmmoHeatDamageOccupancy_Base));
                    }
                case WeaponCategory.WeaponCategory_Plasma:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_PlasmaAmmoHeatDamageOccupancy_Base));
                    }
                case WeaponCategory.WeaponCategory_Cannon:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_CannonAmmoHeatDamageOccupancy_Base));
                    }
                case WeaponCategory.WeaponCategory_Laser:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_LaserAmmoHeatDamageOccupancy_Base));
                    }
                case WeaponCategory.WeaponCategory_Drone:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_DroneAmmoHeatDamageOccupancy_Base));
                    }
                case WeaponCategory.WeaponCategory_Missile:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_MissileAmmoHeatDamageOccupancy_Base));
                    }
                default:
                    {
                        return 0;
                    }
            }
        }

        /// <summary>
        /// Kinetic counterpart of CalcDamageComposeHeat, with the same categories and the same 0
        /// default.
        /// </summary>
        protected float CalcDamageComposeKinetic()
        {
            switch (m_staticGroup.GetWeaponCategory())
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_RailgunAmmoKineticDamageOccupancy_Base));
                    }
                case WeaponCategory.WeaponCategory_Plasma:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_PlasmaAmmoKineticDamageOccupancy_Base));
                    }
                case WeaponCategory.WeaponCategory_Cannon:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_CannonAmmoKineticDamageOccupancy_Base));
                    }
                case WeaponCategory.WeaponCategory_Laser:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_LaserAmmoKineticDamageOccupancy_Base));
                    }
                case WeaponCategory.WeaponCategory_Drone:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_DroneAmmoKineticDamageOccupancy_Base));
                    }
                case WeaponCategory.WeaponCategory_Missile:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_MissileAmmoKineticDamageOccupancy_Base));
                    }
                default:
                    {
                        return 0;
                    }
            }
        }

        /// <summary>
        /// Critical rate per category; NormalAttack has no case here and gets 0.
        /// </summary>
        protected float CalcCriticalRate()
        {
            switch (m_staticGroup.GetWeaponCategory())
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_RailgunCritical_Final));
                    }
                case WeaponCategory.WeaponCategory_Plasma:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_PlasmaCritical_Final));
                    }
                case WeaponCategory.WeaponCategory_Cannon:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_CannonCritical_Final));
                    }
                case WeaponCategory.WeaponCategory_Laser:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_LaserCritical_Final));
                    }
                case WeaponCategory.WeaponCategory_Drone:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_DroneCritical_Final));
                    }
                case WeaponCategory.WeaponCategory_Missile:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_MissileCritical_Final));
                    }
                default:
                    {
                        return 0;
                    }
            }
        }

        /// <summary>
        /// Hit rate per category; unlike the critical and damage-share methods, NormalAttack has a
        /// case here.
        /// </summary>
        protected float CalcHitRateFinal()
        {
            switch (m_staticGroup.GetWeaponCategory())
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_RailgunHit_Final));
                    }
                case WeaponCategory.WeaponCategory_Plasma:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_PlasmaHit_Final));
                    }
                case WeaponCategory.WeaponCategory_Cannon:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_CannonHit_Final));
                    }
                case WeaponCategory.WeaponCategory_Laser:
                    {    //Not Jump to Target
                        return 1f;
                    }
                case WeaponCategory.WeaponCategory_Drone:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_DroneHit_Final));
                    }
                case WeaponCategory.WeaponCategory_Missile:
                    {    //Not Jump to Target
                        return 1f;
                    }
                case WeaponCategory.WeaponCategory_NormalAttack:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackHit_Final));
                    }
                default:
                    {
                        return 0;
                    }
            }
        }

        /// <summary>
        /// Time between two waves of a weapon, read from the weapon family's wave cooldown; an
        /// equipment fires a single wave and has none.
        /// </summary>
        protected override uint CalcWaveCD()
        {
            // Equipment, and any group that is not a weapon, has no wave cooldown.
            if (!IsWeapon())
            {
                return 0;
            }
            switch (m_staticGroup.GetWeaponCategory())
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    // The uint cast truncates the float property, e.g. 1250.9 becomes 1250.
                    return (uint)CalcPropertiesById(PropertiesId.PropertiesId_RailgunCD4NextWave_Final);
                case WeaponCategory.WeaponCategory_Plasma:
                    return (uint)CalcPropertiesById(PropertiesId.PropertiesId_PlasmaCD4NextWave_Final);
                case WeaponCategory.WeaponCategory_Cannon:
                    return (uint)CalcPropertiesById(PropertiesId.PropertiesId_CannonCD4NextWave_Final);
                case WeaponCategory.WeaponCategory_Laser:
                    return (uint)CalcPropertiesById(PropertiesId.PropertiesId_LaserCD4NextWave_Final);
                case WeaponCategory.WeaponCategory_Drone:
                    return (uint)CalcPropertiesById(PropertiesId.PropertiesId_DroneCD4NextWave_Final);
                case WeaponCategory.WeaponCategory_Missile:
                    return (uint)CalcPropertiesById(PropertiesId.PropertiesId_MissileCD4NextWave_Final);
                case WeaponCategory.WeaponCategory_NormalAttack:
                    return (uint)CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackCD4NextWave_Final);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Weapons fire without charging, like the in-space weapon groups; an equipment charges for
        /// the time its config gives.
        /// </summary>
        protected override uint CalcChargeTime()
        {
            // Only equipment reads ChargeTime from its config; every other group returns 0.
            if (IsEquip())
            {
                return GetConfInfo<ConfigDataShipEquipInfo>().ChargeTime;
            }
            return 0;
        }

        /// <summary>
        /// Reload time per category; drones and unlisted categories return 0 without reading a
        /// property.
        /// </summary>
        protected float CalcReloadAmmoCD()
        {
            switch (m_staticGroup.GetWeaponCategory())
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_RailgunAmmoReloadTime_Final));
                    }
                case WeaponCategory.WeaponCategory_Plasma:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_PlasmaAmmoReloadTime_Final));
                    }
                case WeaponCategory.WeaponCategory_Cannon:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_CannonAmmoReloadTime_Final));
                    }
                case WeaponCategory.WeaponCategory_Laser:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_LaserAmmoReloadTime_Final));
                    }
                case WeaponCategory.WeaponCategory_Drone:
                    {
                        return 0;
                    }
                case WeaponCategory.WeaponCategory_Missile:
                    {
                        return (CalcPropertiesById(PropertiesId.PropertiesId_MissileAmmoReloadTime_Final));
                    }
                default:
                    {
                        return 0;
                    }
            }
        }

        /// <summary>
        /// The cooldown id comes from item type and config id. The float is truncated to uint, then
        /// raised to at least 1000, e.g. 600 becomes 1000 while 1500 stays 1500;
        /// CalcShieldRepairSpeed relies on this floor as its divisor.
        /// </summary>
        public override uint CalcGroupCD()
        {
            uint result = (uint)this.CalcPropertiesById(LBStaticWeaponEquipSlotGroup.GetPropertiesIdForGroupCD(m_staticGroup.GetItemType(),
                m_staticGroup.GetItemConfId()));

            return  result < 1000 ? 1000 : result;
        }

        /// <summary>
        /// Per-item CPU final property, chosen by item type and config id.
        /// </summary>
        protected float CalcSingleWeaponEquipCPUCost()
        {
            return (CalcPropertiesById(LBStaticWeaponEquipSlotGroup.GetPropertiesIdForCPUCostFinal(
                m_staticGroup.GetItemType(), m_staticGroup.GetItemConfId())));
        }

        /// <summary>
        /// Per-item power final property, chosen by item type and config id.
        /// </summary>
        protected float CalcSingleWeaponEquipPowerCost()
        {
            return (CalcPropertiesById(LBStaticWeaponEquipSlotGroup.GetPropertiesIdForPowerCostFinal(
                m_staticGroup.GetItemType(), m_staticGroup.GetItemConfId())));
        }

        /// <summary>
        /// Energy cost id chosen by item type and config id; CalcActiveEquipGroupCostEnergy and
        /// CalcWeaponGroupCostEnergy both go through here.
        /// </summary>
        public override float CalcLaunchEnergyCost()
        {
            return (CalcPropertiesById(
                LBStaticWeaponEquipSlotGroup.GetPropertiesIdForEnergyCostFinal(m_staticGroup.GetItemType(), m_staticGroup.GetItemConfId())));
        }

        /// <summary>
        /// Looks the id up as an equipment item whatever the group holds. PropertiesId_Max means
        /// there is no percent cost and gives 0. Otherwise the property is multiplied by the owner
        /// ship's energy value, e.g. 0.1 of 500 energy costs 50.
        /// </summary>
        public float CalcLaunchEnergyPercentCost()
        {
            PropertiesId propertiesId = LBStaticWeaponEquipSlotGroup.GetPropertiesIdForEnergyPercentCostFinal(
                StoreItemType.StoreItemType_Equip, m_staticGroup.GetItemConfId());

            float energyCost = 0.0f;
            if (propertiesId != PropertiesId.PropertiesId_Max)
            {
                energyCost = CalcPropertiesById(propertiesId) * m_ownerShip.GetLBStaticBasicCtx().GetShipEnergyValue();
            }

            return energyCost;
        }

        /// <summary>
        /// Resolves a buff's instance parameter with this group's equip type and its own
        /// calculator, so buff previews use this group's computed values.
        /// </summary>
        protected void CalcBufInstanceParam(int bufId, out float bufInstanceParam, out PropertiesId propertiesId)
        {
            LBBufHelper.CalcBufInstanceParam(bufId, m_staticGroup.GetEquipType(), m_propertiesCalc,
                out bufInstanceParam, out propertiesId);
        }

        /// <summary>
        /// WaveCountInWaveGroup from the weapon config, or 0 without one, which zeroes the hit
        /// count in CalcWaveGroupDamage.
        /// </summary>
        protected int GetWaveCountForOneShoot()
        {
            ConfigDataWeaponInfo weaponConfigDataInfo = this.m_staticGroup.GetConfInfo<ConfigDataWeaponInfo>();

            if (weaponConfigDataInfo == null)
            {
                return 0;
            }

            return (int)weaponConfigDataInfo.WaveCountInWaveGroup;
        }

        /// <summary>
        /// UnitCount × TurretCount, e.g. 2 units × 3 turrets = 6, or 0 without a weapon config.
        /// </summary>
        protected int GetTotalUnitCountInWeaponGroup()
        {
            ConfigDataWeaponInfo weaponConfigDataInfo = this.m_staticGroup.GetConfInfo<ConfigDataWeaponInfo>();

            if (weaponConfigDataInfo == null)
            {
                return 0;
            }

            return (int)(weaponConfigDataInfo.UnitCount * weaponConfigDataInfo.TurretCount);
        }

        /// <summary>
        /// Damage of one wave group: the category's final damage times the number of hits, with -1
        /// for an unsupported category or missing drone data.
        /// </summary>
        public float CalcWaveGroupDamage()
        {
            // Hits per wave group = units × turrets × waves, e.g. 6 × 4 = 24; it is 0 without a
            // weapon config, so every plain branch then returns 0.
            int m_damageCalcCount = GetTotalUnitCountInWeaponGroup() * GetWaveCountForOneShoot();

            int ammoConfId = m_staticGroup.GetAmmoConfId();

            switch (m_staticGroup.GetWeaponCategory())
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    {
                        float damage1 = CalcPropertiesById(PropertiesId.PropertiesId_RailgunDamage_Final);
                        return m_damageCalcCount * damage1;
                    }
                case WeaponCategory.WeaponCategory_Plasma:
                    {
                        float damage1 = CalcPropertiesById(PropertiesId.PropertiesId_PlasmaDamage_Final);
                        return m_damageCalcCount * damage1;
                    }
                case WeaponCategory.WeaponCategory_Cannon:
                    {
                        float damage1 = CalcPropertiesById(PropertiesId.PropertiesId_CannonDamage_Final);
                        return m_damageCalcCount * damage1;
                    }
                // Laser damage is further scaled by a multiplier derived from the laser damage
                // config named in the weapon config.
                case WeaponCategory.WeaponCategory_Laser:
                    {
                        float damage1 = CalcPropertiesById(PropertiesId.PropertiesId_LaserDamage_Final);

                        ConfigDataWeaponInfo weaponConfInfo = this.m_staticGroup.GetConfInfo<ConfigDataWeaponInfo>();
                        ConfigDataLaserDamageInfo laserDamageConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataLaserDamageInfo(
                            weaponConfInfo.LaserDamageInfoId);

                        return m_damageCalcCount * damage1 * CommonLogicUtil.CalcLaserDamageMultiForWaveGroupDamage(laserDamageConfInfo);
                    }
                case WeaponCategory.WeaponCategory_Missile:
                    {
                        float damage1 = CalcPropertiesById(PropertiesId.PropertiesId_MissileDamage_Final);
                        return m_damageCalcCount * damage1;
                    }
                // Drones deal damage over their fight time: hits × damage × FightTime / AttackCD,
                // e.g. FightTime 10000 with AttackCD 2000 gives 5 attack rounds. A missing drone
                // config or an AttackCD of 0 returns -1 instead of dividing.
                case WeaponCategory.WeaponCategory_Drone:
                    {
                        float damage1 = CalcPropertiesById(PropertiesId.PropertiesId_DroneDamage_Final);
                        ConfigDataDroneInfo droneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(
                            ammoConfId);
                        if (droneInfo == null)
                            return -1;
                        uint fightTime = droneInfo.FightTime;
                        uint attakCD = droneInfo.AttackCD;

                        if(attakCD > 0)
                            return m_damageCalcCount * damage1 * fightTime / attakCD;
                        else
                            return -1;
                    }
                default:
                    {
                        return -1;
                    }
            }
        }

        /// <summary>
        /// Local config source for CalcPropertiesById. result is set to 0 first, so every early
        /// false leaves it 0. An empty group yields nothing. Weapons dispatch on category to the
        /// matching helper, equipment uses the equipment helper, and anything else returns false.
        /// </summary>
        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
        {
            result = 0.0f;
            if(m_staticGroup.IsGroupEmpty())
            {
                return false;
            }

            if (m_staticGroup.IsWeapon())
            {
                ConfigDataWeaponInfo weaponConfInfo = this.m_staticGroup.GetConfInfo<ConfigDataWeaponInfo>();
                switch (m_staticGroup.GetWeaponCategory())
                {
                    case WeaponCategory.WeaponCategory_NormalAttack:
                        {
                            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4NormalAttackWeapon(
                                weaponConfInfo, propertiesId, out result);
                        }
                    case WeaponCategory.WeaponCategory_Railgun:
                        {
                            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4RailgunWeapon(
                                weaponConfInfo, propertiesId, out result);
                        }
                    case WeaponCategory.WeaponCategory_Plasma:
                        {
                            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4PlasmaWeapon(
                                weaponConfInfo, propertiesId, out result);
                        }
                    case WeaponCategory.WeaponCategory_Cannon:
                        {
                            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4CannonWeapon(
                                weaponConfInfo, propertiesId, out result);
                        }
                    case WeaponCategory.WeaponCategory_Missile:
                        {
                            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4MissileWeapon(
                                weaponConfInfo, propertiesId, out result);
                        }
                    case WeaponCategory.WeaponCategory_Laser:
                        {
                            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4LaserWeapon(
                                weaponConfInfo, propertiesId, out result);
                        }
                    case WeaponCategory.WeaponCategory_Drone:
                        {
                            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4DroneWeapon(
                                weaponConfInfo, propertiesId, out result);
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
            else if (m_staticGroup.IsEquip())
            {
                ConfigDataShipEquipInfo equipConfInfo = this.m_staticGroup.GetConfInfo<ConfigDataShipEquipInfo>();
                return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4Equip(
                    equipConfInfo, propertiesId, out result);
            }

            return false;
        }

        /// <summary>
        /// Ammo config source, dispatched on ammo item type. Normal ammo is looked up by ammo
        /// config id and then split by weapon category. Only NormalAttack, railgun, plasma, cannon
        /// and laser have normal-ammo readers, so other categories get false. Missile and drone
        /// ammo read their own tables, and a missing row returns false with result 0.
        /// </summary>
        protected override bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result)
        {
            result = 0.0f;
            StoreItemType weaponAmmoType = m_staticGroup.GetAmmoType();
            switch (weaponAmmoType)
            {
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        ConfigDataAmmoInfo ammoConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(
                            m_staticGroup.GetAmmoConfId());
                        if (ammoConfigInfo == null)
                        {
                            return false;
                        }

                        switch (m_staticGroup.GetWeaponCategory())
                        {
                            case WeaponCategory.WeaponCategory_NormalAttack:
                                {
                                    return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4NormalAttackAmmo(ammoConfigInfo,
                                        propertiesId, out result);
                                }
                            case WeaponCategory.WeaponCategory_Railgun:
                                {
                                    return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4RailgunAmmo(ammoConfigInfo,
                                        propertiesId, out result);
                                }
                            case WeaponCategory.WeaponCategory_Plasma:
                                {
                                    return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4PlasmaAmmo(ammoConfigInfo,
                                        propertiesId, out result);
                                }
                            case WeaponCategory.WeaponCategory_Cannon:
                                {
                                    return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4CannonAmmo(ammoConfigInfo,
                                        propertiesId, out result);
                                }
                            case WeaponCategory.WeaponCategory_Laser:
                                {
                                    return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4LaserAmmo(ammoConfigInfo
                                        , propertiesId, out result);
                                }
                            default:
                                {
                                    return false;
                                }
                        }
                    }
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        ConfigDataMissileInfo missileConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(
                            m_staticGroup.GetAmmoConfId());
                        if (missileConfigInfo == null)
                        {
                            return false;
                        }

                        return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4MissileAmmo(missileConfigInfo,
                            propertiesId, out result);
                    }
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        ConfigDataDroneInfo droneConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(
                            m_staticGroup.GetAmmoConfId());
                        if (droneConfigInfo == null)
                        {
                            return false;
                        }

                        return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4DroneAmmo(droneConfigInfo,
                            propertiesId, out result);
                    }
                default:
                    {
                        return false;
                    }
            }
        }
    }
}
