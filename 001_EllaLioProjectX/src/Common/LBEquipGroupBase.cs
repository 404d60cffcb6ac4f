/*
 * Base behaviour for a ship's equipment slot group, as opposed to a weapon group: it classifies
 * itself as ordinary equipment that deals no damage, and takes its cooldown, energy and fuel cost,
 * charge time and range from its equip config and the inherited property calculator.
 * IsReadyForLaunch and IsTargetValid use those costs and config flags to gate a launch, reporting
 * the first failing check through an error code. Buffs are applied through
 * AttachBufByEquip2Target. The preview methods come in pairs: static overloads that read only a
 * config record, and instance overloads that also use this group's live property values.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    abstract public class LBEquipGroupBase : LBInSpaceWeaponEquipGroupBase
    {
        /// <summary>
        /// Cached once in the constructor from the static slot group; every config-driven method
        /// below reads it rather than querying the group again.
        /// </summary>
        protected ConfigDataShipEquipInfo m_confInfo = null;

	    protected LBEquipGroupBase(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup): base(ownerShip, staticSlotGroup)
		{
            m_confInfo = m_staticGroup.GetConfInfo<ConfigDataShipEquipInfo>();
	    }

	    override public bool IsOrdinaryWeapon()
		{
            return false;
	    }
        override public bool IsSuperWeapon()
        {
            return false;
        }

        override public bool IsOrdinaryEquip()
        {
            return true;
        }

        override public bool IsSuperEquip()
        {
            return false;
        }

        public EquipFunctionType GetEquipFunctionType()
        {
            return m_confInfo.FunctionType;
        }

        public ShipEquipSlotType GetEquipSlotType()
	    {
            return m_staticGroup.GetSlotType();
	    }

        public EquipType GetEquipType()
        {
            return m_staticGroup.GetEquipType();
        }

        public int GetEquipSlotIndex()
	    {
            return m_staticGroup.GetGroupIndex();
	    }

        /// <summary>
        /// Sealed so no equipment subclass can supply ammo data; calling any of these ammo queries
        /// throws.
        /// </summary>
        public sealed override int GetAmmoConfId()
	    {
            throw new NotImplementedException();
        }

        public sealed override StoreItemType GetAmmoType()
        {
            throw new NotImplementedException();
        }

        public sealed override int GetAmmoCount()
        {
            throw new NotImplementedException();
        }

        public sealed override int GetAmmoClipSize()
        {
            throw new NotImplementedException();
        }

        public sealed override bool CanMakeDamage()
	    {
            return false;
        }

        /// <summary>
        /// The group cooldown has a floor of 1000: a calculated 400 becomes 1000, while 2500 stays
        /// 2500.
        /// </summary>
        public override uint CalcGroupCD()
        {
            uint result = (uint)CalcPropertiesById(LBStaticWeaponEquipSlotGroup.GetPropertiesIdForGroupCD(StoreItemType.StoreItemType_Equip, m_confInfo.ID), null);

            return result < 1000 ? 1000 : result;
        }
        /// <summary>
        /// Equipment has no wave cooldown, so this is fixed at zero.
        /// </summary>
        protected override uint CalcWaveCD()
	    {
            return 0;
        }
        /// <summary>
        /// Total cost is a flat amount plus a share of the ship's maximum energy, e.g. flat 20 and
        /// share 0.1 with max energy 500 gives 20 + 50 = 70.
        /// </summary>
        public override float CalcLaunchEnergyCost()
	    {
            float cost = CalcPropertiesById(LBStaticWeaponEquipSlotGroup.GetPropertiesIdForEnergyCostFinal(StoreItemType.StoreItemType_Equip, m_confInfo.ID), null);

            // 总能量百分比消耗
            PropertiesId percentProId = LBStaticWeaponEquipSlotGroup.GetPropertiesIdForEnergyPercentCostFinal(StoreItemType.StoreItemType_Equip, m_confInfo.ID);
            float percentCost = 0;
            // PropertiesId_Max marks an equip with no percentage cost, so only the flat part is
            // charged.
            if (percentProId != PropertiesId.PropertiesId_Max)
            {
                percentCost = CalcPropertiesById(percentProId) * m_ownerShip.GetLBBasicCtx().GetEnergyMax();
            }
            return cost + percentCost;
	    }
        protected override uint CalcChargeTime()
        {
            return m_confInfo.ChargeTime;
        }
        protected override float CalcFireRangeMax()
        {
            return CalcPropertiesById(LBStaticWeaponEquipSlotGroup.GetPropertiesIdForFireRangeFinal(StoreItemType.StoreItemType_Equip, m_confInfo.ID));
        }

        public override float CalcLaunchFuelCost()
        {
            // When the config has no relative-info entry for this equip, the cost falls back to 0,
            // so the fuel check in IsReadyForLaunch can never fail for it.
            ConfigDataFlagShipEquipRelativeInfo flagShipRelative = ConfigDataHelper.ConfigDataLoader.GetConfigDataFlagShipEquipRelativeInfo(GetConfInfo().FlagShipEquipRelativeId);
            
            return flagShipRelative != null ? flagShipRelative.LaunchCostFuel : 0;
        }
        /// <summary>
        /// Uses this group's own property calculator, so the parameter reflects the ship's current
        /// properties; the static preview overloads pass null instead.
        /// </summary>
        public void CalcBufInstanceParam(int bufId, out float bufInstanceParam, out PropertiesId propertiesId)
        {
            LBBufHelper.CalcBufInstanceParam(bufId, GetEquipType(), m_propertiesCalc, out bufInstanceParam, out propertiesId);

        }
        /// <summary>
        /// A buf id of 0 means no buff, and the call returns 0 without touching the target;
        /// otherwise the buff lifetime is computed for that target, the instance parameter for this
        /// group, and the target performs the attach using the launch's source and equip type.
        /// </summary>
        protected ulong AttachBufByEquip2Target(LBSpaceProcessEquipLaunchBase processEquipLaunch, ILBSpaceTarget target, int bufId)
		{
			if (bufId != 0)
			{
				uint bufLT = LBBufHelper.CalcBufLifeTime(bufId, target);

                float bufInstanceParam;
                PropertiesId propertiesId;
                CalcBufInstanceParam(bufId, out bufInstanceParam, out propertiesId);

                return target.OnAttachBufByEquip(bufId, bufLT, bufInstanceParam, processEquipLaunch.GetSrcTarget(), processEquipLaunch.GetEquipType());
			}
			return 0;
		}

        public ConfigDataShipEquipInfo GetConfInfo()
        {
            return m_confInfo;
        }
        /// <summary>
        /// An empty slot group yields no local config properties, so result stays 0 and false is
        /// returned.
        /// </summary>
        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
	    {
            result = 0;
            if (m_staticGroup.IsGroupEmpty())
            {
                return false;
            }
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4Equip(m_confInfo, propertiesId, out result);
	    }
        /// <summary>
        /// Equipment never supplies ammo-based properties.
        /// </summary>
        override protected bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result)
        {
            result = 0;
            return false;
        }

        /// <summary>
        /// Config-only preview: the self-buff value is taken first, then combined with the equip's
        /// own column for the matching Base id; when neither source has the property the result is
        /// 0.
        /// </summary>
        public static float CalcSelfEffectPreviewPropertiesById(ConfigDataShipEquipInfo confInfo, PropertiesId propertiesId)
        {
            float? value = null;

            float outValue;
            if (WeaponEquipConfigPropertiesHelper.GetSelfBufPropertyFromConfigData4Equip(confInfo, propertiesId, out outValue))
            {
                value = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(propertiesId, null, outValue);
            }

            PropertiesId propertiesIdBase = GetEquipPreviewPropertiesBaseByPropertiesFinal(propertiesId);
            if (WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigColumn4Equip(confInfo, propertiesIdBase, out outValue))
            {
                value = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(propertiesIdBase, value, outValue);
            }

            return value.HasValue ? value.Value : 0;
        }
        /// <summary>
        /// Live preview: same self-buff step as the static overload, but the second step combines
        /// with the computed property value, skipped for ids that are base or multiplier ids.
        /// </summary>
        public float CalcSelfEffectPreviewPropertiesById(PropertiesId propertiesId)
        {
            float? value = null;

            float outValue;
            if (WeaponEquipConfigPropertiesHelper.GetSelfBufPropertyFromConfigData4Equip(m_confInfo, propertiesId, out outValue))
            {
                value = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(propertiesId, null, outValue);
            }

            if (!PropertiesCalculater.IsBaseOrMultiPropertiesId(propertiesId))
            {
                value = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(propertiesId, value, CalcPropertiesById(propertiesId));
            }

            return value.HasValue ? value.Value : 0;
        }

        /// <summary>
        /// An index past the end of SelfBufIdList returns 0 with the id left at PropertiesId_Max;
        /// the same happens when the buff has no parameter property.
        /// </summary>
        public static float CalcSelfEffectPreviewBufParamByIndex(ConfigDataShipEquipInfo confInfo, int index, out PropertiesId bufParamPropertiesId)
        {
            bufParamPropertiesId = PropertiesId.PropertiesId_Max;
            if (index >= confInfo.SelfBufIdList.Count)
            {
                return 0;
            }
            float bufInstanceParam;
            LBBufHelper.CalcBufInstanceParam(confInfo.SelfBufIdList[index], confInfo.Type, null, out bufInstanceParam, out bufParamPropertiesId);

            if (bufParamPropertiesId != PropertiesId.PropertiesId_Max)
            {
                return bufInstanceParam;
            }
            return 0;
        }
        /// <summary>
        /// Instance counterpart of the method above, computing the parameter through this group's
        /// property calculator.
        /// </summary>
        public float CalcSelfEffectPreviewBufParamByIndex(int index, out PropertiesId bufParamPropertiesId)
        {
            bufParamPropertiesId = PropertiesId.PropertiesId_Max;
            if (index >= m_confInfo.SelfBufIdList.Count)
            {
                return 0;
            }
            float bufInstanceParam;
            CalcBufInstanceParam(m_confInfo.SelfBufIdList[index], out bufInstanceParam, out bufParamPropertiesId);
                
            if (bufParamPropertiesId != PropertiesId.PropertiesId_Max)
            {
                return bufInstanceParam;
            }
            return 0;
        }

        /// <summary>
        /// Mirrors the self-effect preview but reads the destination buff (BufIdList) values
        /// instead of the self buffs.
        /// </summary>
        public static float CalcDestEffectPreviewPropertiesById(ConfigDataShipEquipInfo confInfo, PropertiesId propertiesId)
        {
            float? value = null;

            float outValue;
            if (WeaponEquipConfigPropertiesHelper.GetDestBufPropertyFromConfigData4Equip(confInfo, propertiesId, out outValue))
            {
                value = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(propertiesId, null, outValue);
            }

            PropertiesId propertiesIdBase = GetEquipPreviewPropertiesBaseByPropertiesFinal(propertiesId);
            if (WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigColumn4Equip(confInfo, propertiesIdBase, out outValue))
            {
                value = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(propertiesIdBase, value, outValue);
            }

            return value.HasValue ? value.Value : 0;
        }
        public float CalcDestEffectPreviewPropertiesById(PropertiesId propertiesId)
        {
            float? value = null;

            float outValue;
            if (WeaponEquipConfigPropertiesHelper.GetDestBufPropertyFromConfigData4Equip(m_confInfo, propertiesId, out outValue))
            {
                value = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(propertiesId, null, outValue);
            }

            if (!PropertiesCalculater.IsBaseOrMultiPropertiesId(propertiesId))
            {
                value = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(propertiesId, value, CalcPropertiesById(propertiesId));
            }

            return value.HasValue ? value.Value : 0;
        }

        /// <summary>
        /// Destination-buff counterpart of CalcSelfEffectPreviewBufParamByIndex, indexing BufIdList
        /// with the same out-of-range and no-property handling.
        /// </summary>
        public static float CalcDestEffectPreviewBufParamByIndex(ConfigDataShipEquipInfo confInfo, int index, out PropertiesId bufParamPropertiesId)
        {
            bufParamPropertiesId = PropertiesId.PropertiesId_Max;
            if (index >= confInfo.BufIdList.Count)
            {
                return 0;
            }
            float bufInstanceParam;
            LBBufHelper.CalcBufInstanceParam(confInfo.BufIdList[index], confInfo.Type, null, out bufInstanceParam, out bufParamPropertiesId);

            if (bufParamPropertiesId != PropertiesId.PropertiesId_Max)
            {
                return bufInstanceParam;
            }
            return 0;
        }
        public float CalcDestEffectPreviewBufParamByIndex(int index, out PropertiesId bufParamPropertiesId)
        {
            bufParamPropertiesId = PropertiesId.PropertiesId_Max;
            if (index >= m_confInfo.BufIdList.Count)
            {
                return 0;
            }
            float bufInstanceParam;
            CalcBufInstanceParam(m_confInfo.BufIdList[index], out bufInstanceParam, out bufParamPropertiesId);

            if (bufParamPropertiesId != PropertiesId.PropertiesId_Max)
            {
                return bufInstanceParam;
            }
            return 0;
        }
        /// <summary>
        /// Previews read config columns by Base id, so these four Final ids are translated; every
        /// other id is passed through unchanged.
        /// </summary>
        private static PropertiesId GetEquipPreviewPropertiesBaseByPropertiesFinal(PropertiesId propertiesId)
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
        /// Checks run in order: ready time, then energy, then fuel (only for a player flagship
        /// group); the first failure sets its code and stops.
        /// </summary>
        override public bool IsReadyForLaunch(out int errCode)
        {
            errCode = 0;

            uint currTime = m_ownerShip.GetSpaceCtx().GetCurrTime();
            if (currTime < m_readyForLaunchTime)
            {
                errCode = -610;

                return false;
            }

            float energy = CalcLaunchEnergyCost();
            // Compared with the ship's current energy, so the full cost, including the percentage
            // part, must be available.
            if (energy > m_ownerShip.GetLBBasicCtx().GetCurrEnergy())
            {
                errCode = -607;

                return false;
            }

            if (IsPlayerFlagShipWeaponEquipGroup())
            {
                float fuel = CalcLaunchFuelCost();
                if (fuel > ((ILBInSpaceFlagShip)m_ownerShip).GetLBFlagShipBasicInfo().GetCurrFuel())
                {
                    errCode = -3025;

                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// The base class checks run first; its error code is kept when they fail.
        /// </summary>
        override public bool IsTargetValid(ILBSpaceTarget target, out int errCode)
        {
            if (!base.IsTargetValid(target, out errCode))
            {
                return false;
            }
            if (m_confInfo != null)
            {
                // A remote shield repairer is refused for a target that carries the
                // shield-repairer-disable flag.
                if (m_confInfo.Type == EquipType.EquipType_RemoteShieldRepairer)
                {
                    if (target.IsWithShieldRepairerDisableFlag())
                    {
                        errCode = -627;
                        return false;
                    }
                }
            }
            ILBInSpaceShip shipTarget = target as ILBInSpaceShip;
            if (shipTarget != null)
            {
                // For flagship targets, remote disturber, enhancer and recover equips pass only
                // when every buff in BufIdList has the flagship-available gameplay flag; one
                // missing flag rejects the target.
                if (shipTarget.GetShipConfInfo().Type == ShipType.ShipType_Flagship)
                {
                    if (m_confInfo.Category == EquipCategory.EquipCategory_RemoteDisturber
                        || m_confInfo.Category == EquipCategory.EquipCategory_RemoteEnhancer
                        || m_confInfo.Category == EquipCategory.EquipCategory_RemoteRecover)
                    {
                        foreach (int bufId in m_confInfo.BufIdList)
                        {
                            ConfigDataBufInfo confBuf = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(bufId);
                            if (!CommonLogicUtil.TestBufGamePlayFlag(confBuf, BufGamePlayFlag.BufGamePlayFlag_FlagShipAvailable))
                            {
                                errCode = -3302;
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        public List<ILBSpaceTarget> GetAllAttackableEnemyOrNeutral()
        {
            // Candidates are limited to the group's current maximum fire range.
            return m_ownerShip.GetLBTargetSelect().GetAllAttackableEnemyOrNeutral(CalcFireRangeMax());
        }
    }
}
