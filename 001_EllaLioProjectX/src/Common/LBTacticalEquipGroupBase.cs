/*
 * Base class for a ship's tactical equip group, built on the in-space weapon equip group. The
 * constructor loads the equip's config row using the ship config's TacticalEquipId, and most later
 * calculations read that row: function type, charge time, buf ids, and property ids chosen by
 * GroupByEquipType. Launch behaviour is fixed here: it makes no damage, needs no target on launch,
 * counts as neither ordinary nor super weapon or equip, costs no fuel, has a zero wave cooldown
 * and has a group cooldown of at least 1000. The static preview methods work from a config row
 * alone, while the instance ones use this group's own property calculation. An enable flag,
 * starting true, is stored for callers to set and read.
 */
using EllaLio.ConfigData;
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBTacticalEquipGroupBase : LBInSpaceWeaponEquipGroupBase
    {
        protected ConfigDataShipTacticalEquipInfo m_confInfo;
        protected bool m_isTacticalEquipEnable = true;

        protected LBTacticalEquipGroupBase(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
            // The lookup can return null; that case is only logged, so m_confInfo may be null
            // after construction while the other methods read it without a check.
            m_confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipTacticalEquipInfo(ownerShip.GetShipConfInfo().TacticalEquipId);
            if (m_confInfo == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, "LBTacticalEquipGroupBase ctor failed!, not found TacticalEquip for shipId = {0}, TacticalEquipId = {1}", new object[2]
                {
                    ownerShip.GetShipConfInfo().ID,
                    ownerShip.GetShipConfInfo().TacticalEquipId
                });
            }
        }

        public ConfigDataShipTacticalEquipInfo GetConfInfo()
        {
            return m_confInfo;
        }

        public TacticalEquipFunctionType GetEquipFunctionType()
        {
            return m_confInfo.FunctionType;
        }

        /// <summary>
        /// Preview value built in two steps from config only. First, if the buf config supplies
        /// propertiesId, that value becomes the running total. Then the id is mapped from its
        /// _Final form to its _Base form, and a local config column value for the base id is folded
        /// into the total. If neither source yields a value, the result is 0. For example,
        /// InvisibilityDelay_Final is looked up in the buf data under that id and in the local
        /// column under InvisibilityDelay_Base.
        /// </summary>
        public static float CalcEffectPreviewPropertiesById(LBTacticalEquipGroupBase tacticalEquipGroup, ConfigDataShipTacticalEquipInfo confInfo, PropertiesId propertiesId)
        {
            float? nullable = null;
            if (WeaponEquipConfigPropertiesHelper.GetBufPropertyFromConfigData4TacticalEquip(confInfo, propertiesId, out float result))
            {
                nullable = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(propertiesId, null, result);
            }
            PropertiesId basePropertiesId = GetEquipPreviewPropertiesBaseByPropertiesFinal(propertiesId);
            if (WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigColumn4TacticalEquip(tacticalEquipGroup, confInfo, basePropertiesId, out result))
            {
                nullable = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(basePropertiesId, nullable, result);
            }
            return nullable.HasValue ? nullable.Value : 0f;
        }

        /// <summary>
        /// The buf step matches the static version, but there is no Final-to-Base mapping. The
        /// second part only applies when the property's algorithm is PropertiesALG_Add: the value
        /// from GetPropertiesByIdAdd_ with param is then combined into the total. For any other
        /// algorithm, or an unknown id, only the buf part counts, and the result is 0 when that
        /// part is also absent.
        /// </summary>
        public float CalcEffectPreviewPropertiesById(PropertiesId propertiesId, object param)
        {
            float? nullable = null;
            if (WeaponEquipConfigPropertiesHelper.GetBufPropertyFromConfigData4TacticalEquip(m_confInfo, propertiesId, out float result))
            {
                nullable = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(propertiesId, null, result);
            }
            float value = 0f;
            var propertiesInfoById = EllaLio.PropertiesCalculater.PropertiesCalculater<ConfigDataPropertiesInfo>.GetPropertiesInfoById((int)propertiesId);
            if (propertiesInfoById != null)
            {
                var propertiesALG = (EllaLio.PropertiesCalculater.PropertiesALG)propertiesInfoById.Algorithm;
                if (propertiesALG == EllaLio.PropertiesCalculater.PropertiesALG.PropertiesALG_Add)
                {
                    GetPropertiesByIdAdd_(propertiesId, out value, param);
                    nullable = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithInternalValue(propertiesId, nullable, value);
                }
            }
            return nullable.HasValue ? nullable.Value : 0f;
        }

        public static float CalcEffectPreviewBufParamByIndex(ConfigDataShipTacticalEquipInfo confInfo, int index, out PropertiesId bufParamPropertiesId)
        {
            // PropertiesId_Max is the "no property" marker; callers get it together with 0 when
            // index is past the end of BufIdList.
            bufParamPropertiesId = PropertiesId.PropertiesId_Max;
            if (index >= confInfo.BufIdList.Count)
            {
                return 0f;
            }
            // Passes null for the properties calculator, where the instance version passes
            // m_propertiesCalc; a result only counts when the helper reports a real property id.
            LBBufHelper.CalcBufInstanceParam(confInfo.BufIdList[index], confInfo.GroupByEquipType, null, out float result, out bufParamPropertiesId);
            if (bufParamPropertiesId != PropertiesId.PropertiesId_Max)
            {
                return result;
            }
            return 0f;
        }

        public float CalcEffectPreviewBufParamByIndex(int index, out PropertiesId bufParamPropertiesId)
        {
            bufParamPropertiesId = PropertiesId.PropertiesId_Max;
            if (index >= m_confInfo.BufIdList.Count)
            {
                return 0f;
            }
            // Same rules as the static version, but the buf parameter is computed through this
            // group's calculator via CalcBufInstanceParam.
            CalcBufInstanceParam(m_confInfo.BufIdList[index], out float result, out bufParamPropertiesId);
            if (bufParamPropertiesId != PropertiesId.PropertiesId_Max)
            {
                return result;
            }
            return 0f;
        }

        /// <summary>
        /// Only these four _Final ids are redirected to their _Base ids; every other id is returned
        /// unchanged, so the local lookup then uses the same id as the buf lookup.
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

        public override bool IsReadyForLaunch(out int errCode)
        {
            errCode = 0;
            // Readiness depends only on the current space time reaching m_readyForLaunchTime;
            // while the time is earlier, the call fails with error code -610.
            if (m_ownerShip.GetSpaceCtx().GetCurrTime() < m_readyForLaunchTime)
            {
                errCode = -610;
                return false;
            }
            return true;
        }

        /// <summary>
        /// These overrides are sealed, so no tactical equip subclass can change how the group is
        /// classified.
        /// </summary>
        public sealed override bool CanMakeDamage()
        {
            return false;
        }

        public sealed override bool IsOrdinaryWeapon()
        {
            return false;
        }

        public sealed override bool IsSuperWeapon()
        {
            return false;
        }

        public sealed override bool IsOrdinaryEquip()
        {
            return false;
        }

        public sealed override bool IsSuperEquip()
        {
            return false;
        }

        public sealed override bool IsNeedTargetOnLaunch()
        {
            return false;
        }

        /// <summary>
        /// Turns the equip on or off; a new group starts on.
        /// </summary>
        public void EnableTacticalEquip(bool isEnable)
        {
            m_isTacticalEquipEnable = isEnable;
        }

        public bool GetTacticalEquipEnableState()
        {
            return m_isTacticalEquipEnable;
        }

        /// <summary>
        /// A tactical equip works by itself; it never costs fuel, not even on a flagship.
        /// </summary>
        public override float CalcLaunchFuelCost()
        {
            return 0f;
        }

        protected override uint CalcWaveCD()
        {
            return 0u;
        }

        public override uint CalcGroupCD()
        {
            // Reads the group-cooldown property picked by GroupByEquipType and raises it to a
            // floor of 1000. For example, 400 gives 1000, while 2500 stays 2500.
            uint groupCD = (uint)CalcPropertiesById(LBStaticWeaponEquipSlotGroup.GetEquipPropertiesIdForGroupCD(m_confInfo.GroupByEquipType));
            return (uint)((groupCD >= 1000) ? ((int)groupCD) : 1000);
        }

        public override float CalcLaunchEnergyCost()
        {
            // Energy cost is a flat final cost plus a percentage of the ship's maximum energy.
            // With a flat cost of 50, a percent of 0.1 and a maximum of 800, the cost is 50 + 80 =
            // 130.
            float flatEnergyCost = CalcPropertiesById(LBStaticWeaponEquipSlotGroup.GetEquipPropertiesIdForEnergyCostFinal(m_confInfo.GroupByEquipType));
            PropertiesId equipPropertiesIdForEnergyPercentCostFinal = LBStaticWeaponEquipSlotGroup.GetEquipPropertiesIdForEnergyPercentCostFinal(m_confInfo.GroupByEquipType);
            float percentEnergyCost = 0f;
            // PropertiesId_Max means this equip type has no percent-cost property, so only the
            // flat cost applies.
            if (equipPropertiesIdForEnergyPercentCostFinal != PropertiesId.PropertiesId_Max)
            {
                percentEnergyCost = CalcPropertiesById(equipPropertiesIdForEnergyPercentCostFinal) * m_ownerShip.GetLBBasicCtx().GetEnergyMax();
            }
            return flatEnergyCost + percentEnergyCost;
        }

        protected override uint CalcChargeTime()
        {
            // Charge time comes straight from config and is not modified by any property.
            return m_confInfo.ChargeTime;
        }

        protected override float CalcFireRangeMax()
        {
            return CalcPropertiesById(LBStaticWeaponEquipSlotGroup.GetEquipPropertiesIdForFireRangeFinal(m_confInfo.GroupByEquipType));
        }

        /// <summary>
        /// Local properties are read from the tactical equip config row; ammo properties never
        /// exist for this group, so that source always reports none.
        /// </summary>
        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
        {
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4TacticalEquip(this, m_confInfo, propertiesId, out result);
        }

        protected override bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result)
        {
            result = 0f;
            return false;
        }

        /// <summary>
        /// Computes the buf parameter with this group's calculator and equip type, which is why the
        /// instance previews can differ from the static ones.
        /// </summary>
        protected void CalcBufInstanceParam(int bufId, out float bufInstanceParam, out PropertiesId propertiesId)
        {
            LBBufHelper.CalcBufInstanceParam(bufId, m_confInfo.GroupByEquipType, m_propertiesCalc, out bufInstanceParam, out propertiesId);
        }

        protected ulong AttachBufByEquip2Target(LBSpaceProcessEquipLaunchBase processEquipLaunch, ILBSpaceTarget target, int bufId)
        {
            // The buf lifetime is calculated against the receiving target. The return value is
            // whatever the target's OnAttachBufByEquip returns.
            uint bufLifeTime = LBBufHelper.CalcBufLifeTime(bufId, target);
            CalcBufInstanceParam(bufId, out float result, out PropertiesId _);
            return target.OnAttachBufByEquip(bufId, bufLifeTime, result, processEquipLaunch.GetSrcTarget(), processEquipLaunch.GetEquipType());
        }

        /// <summary>
        /// Same as the overload above, except the caller supplies the source target and equip type
        /// instead of taking them from a launch process.
        /// </summary>
        protected ulong AttachBufByEquip2Target(ILBSpaceTarget srcTarget, ILBSpaceTarget target, EquipType equipType, int bufId)
        {
            uint bufLifeTime = LBBufHelper.CalcBufLifeTime(bufId, target);
            CalcBufInstanceParam(bufId, out float result, out PropertiesId _);
            return target.OnAttachBufByEquip(bufId, bufLifeTime, result, srcTarget, equipType);
        }
    }
}
