/*
 * Implements a laser weapon group that turns a launch process into per-unit single-fire processes
 * and supplies laser-specific property values. When a unit fires, OnProcessUnitFire checks that
 * the shooter is alive and the target valid, cancelling the launch otherwise. It then builds an
 * LBSpaceProcessLaserSingleFire carrying the launch's damage info, three phase end times and a
 * critical rate, registers it with the ship's process container and tracks it in m_processingList.
 * IsReadyForLaunch refuses while that list is non-empty, and FireEventOnAllLaserSingleFireEnd
 * tells listeners when the tracked single fires have ended or been cancelled. Laser damage follows
 * a three-step timeline from the laser damage config: CalcLaserAttackTime yields cumulative step
 * end times and CalcDamageMultiByTime maps a time to a multiplier.
 */
using System;
using EllaLio.ConfigData;
using UnityEngine;

using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBWeaponGroupLaserBase : LBWeaponGroupBase
    {
        public LBWeaponGroupLaserBase(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
            : base(ownerShip, staticSlotGroup)
        {}

        public override bool IsNeedTargetOnLaunch()
        {
            return true;
        }

        public override bool IsReadyForLaunch(out int errCode)
        {
            errCode = 0;
            // The base check overwrites errCode, so when it fails its own code is returned
            // unchanged.
            if (!base.IsReadyForLaunch(out errCode))
            {
                return false;
            }

            // Single-fire processes from the previous launch are still tracked, so a new launch is
            // refused with code -613.
            if (m_processingList.Count > 0)
            {
                errCode = -613;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The created single-fire process is handed back through the out parameter, which stays
        /// null when the launch is cancelled.
        /// </summary>
        public virtual void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex, out LBSpaceProcessLaserSingleFire laserSingleFireProcess)
        {
            laserSingleFireProcess = null;
          
            // The launch is expected to be an LBSpaceProcessLaserLaunch; the result of this cast
            // is used below without a null check.
            LBSpaceProcessLaserLaunch processLaserLaunch = process as LBSpaceProcessLaserLaunch;

            //  开火者已阵亡，取消开火后续Process
            if (m_ownerShip.GetLBBasicCtx().IsDead())
            {
                CancelProcess(process);
                return;
            }

            //  设定的攻击目标不合法，取消开火后续Process
            if (!IsTargetValidInWave(processLaserLaunch.GetDestTarget()))
            {
                CancelProcess(process);
                return;
            }
            
            //  计算本次单元开火发生的时间
            var unitLaunchTime = processLaserLaunch.GetUnitLaunchTimeAbsByIndex(unitIndex);

            //  生成一个SingleFire的Process实例
            laserSingleFireProcess = CreateProcess(unitIndex, processLaserLaunch, unitLaunchTime);
            // The critical rate is computed once per unit fire and stored on the single-fire
            // process.
            var criticalRate = CalcCriticalRate(process.GetDestTarget());

            // 和LBWeaponGroup.OnProcessUnitFire不同，这里设定Process的攻击时间，变为LBSpaceProcessLaserSingleFire的一部分
            laserSingleFireProcess.SetDamage(processLaserLaunch.GetDamageInfo());
            // The three phase end times are copied from the launch so the single fire can apply
            // the per-step damage multipliers.
            laserSingleFireProcess.SetAttackTime(processLaserLaunch.GetT1EndTime(), processLaserLaunch.GetT2EndTime(), processLaserLaunch.GetT3EndTime());
            laserSingleFireProcess.SetCriticalRate(criticalRate);

            //  注册SingleFire的Process
            m_ownerShip.GetLBProcessContainer().RegistProcess(laserSingleFireProcess);

            //  记录所有SingleFire的Process，为了检测是否所有SingleFire都结束
            m_processingList.Add(laserSingleFireProcess);
        }

        /// <summary>
        /// Arguments are the sending group and whether the end came from cancellation.
        /// </summary>
        public event Action<LBWeaponGroupLaserBase, bool> EventOnAllLaserSingleFireEnd;
        public void FireEventOnAllLaserSingleFireEnd(bool isCancel)
        {
            // Raising with no subscribers does nothing.
            if (EventOnAllLaserSingleFireEnd != null)
            {
                EventOnAllLaserSingleFireEnd(this, isCancel);
            }
        }

        protected virtual LBSpaceProcessLaserSingleFire CreateProcess(ushort unitIndex, 
            LBSpaceProcessLaserLaunch laserLaunchProcess, uint unitLaunchTime)
        {
            // Each call allocates a new instance id; the source and destination come from the
            // launch, and this group is passed as the laser launch source through an as-cast,
            // which gives null for a subclass that does not implement that interface.
            return new LBSpaceProcessLaserSingleFire(unitIndex, unitLaunchTime, 
                LBSpaceProcess.AllocInstanceId(),
                LBSpaceProcessType.LaserSingleFire, 
                laserLaunchProcess.GetSrcTarget(), laserLaunchProcess.GetDestTarget(), this as ILBSpaceProcessLaserLaunchSource);
        }

        protected override uint CalcWaveCD()
        {
            return (uint)CalcPropertiesById(PropertiesId.PropertiesId_LaserCD4NextWave_Final);
        }

        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            //  激光必中 - 开火波的命中率最终计算永远为1
            return 1f;
        }

        protected override float CalcCriticalRate(ILBSpaceTarget target)
        {
            float criticalRateBase = CalcPropertiesById(PropertiesId.PropertiesId_LaserCritical_Final);
            // No personal component is applied to laser criticals, so the ratio is fixed at 0.
            float personalRatio = 0f;
            float finalCriticalRate = Formula.CalcCriticalFinalWithTarget(criticalRateBase, personalRatio);
            return finalCriticalRate;
        }

        protected override float CalcDamageTotal(ILBSpaceTarget target)
        {
            // The ship's properties calculator may substitute another property id for laser
            // damage; that value is computed against the target and then scaled by the
            // target-shield damage multiplier.
            PropertiesId propId = m_ownerShip.GetLBPropertiesCalc()
                .GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_LaserDamage_Final);
            float damageTotal = m_propertiesCalc.CalcPropertiesById((int)propId, target);
            damageTotal = CalcDamageIncludeTargetShieldRatioDmgMulti(target, damageTotal);

            return damageTotal;
        }

        protected override float CalcCriticalDamageTotal(ILBSpaceTarget target)
        {
            float damageTotal = CalcDamageTotal(target);
            float damageRatio = Formula.CalcCriticalDamageRatioFinalWithTarget(
                CalcPropertiesById(PropertiesId.PropertiesId_LaserCriticalDamageRatio_Final), 0f);
            // Critical damage is normal damage times one plus the ratio, e.g. 200 with ratio 0.25
            // gives 250.
            damageTotal = damageTotal * (1f + damageRatio);
            return damageTotal;
        }

        protected override float CalcDamageComposeHeat()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_LaserAmmoHeatDamageOccupancy_Base);
        }

        protected override float CalcDamageComposeKinetic()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_LaserAmmoKineticDamageOccupancy_Base);
        }

        protected override float CalcFireRangeMax()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_LaserMaxFireRange_Final);
        }

        protected override float CalcFireCtrlAccuracy()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_LaserFireCtrlAccuracy_Final);
        }

        public override float CalcReloadAmmoCD()
        {
            // Unlike drones, lasers take their reload time from a property.
            return CalcPropertiesById(PropertiesId.PropertiesId_LaserAmmoReloadTime_Final);
        }

        public override float CalcLaunchEnergyCost()
        {
            // Weapon groups on the player flagship launch at no energy cost.
            return IsPlayerFlagShipWeaponEquipGroup() ? 0 :
                CalcPropertiesById(PropertiesId.PropertiesId_LaserLaunchCostEnergy_Final);
        }

        public override float CalcWaveGroupDamage()
        {
            int fireCount = GetTotalFireCount();
            var ammoConfId = GetAmmoConfId();
            var damageInfo = CalcPropertiesById(PropertiesId.PropertiesId_LaserDamage_Final);

            // The multiplier comes from the laser damage config referenced by the weapon config,
            // and the result is fire count × damage × that multiplier.
            var multiDamageRatio = CommonLogicUtil.CalcLaserDamageMultiForWaveGroupDamage(
                ConfigDataHelper.ConfigDataLoader.GetConfigDataLaserDamageInfo(m_confInfo.LaserDamageInfoId));
            return fireCount * damageInfo * multiDamageRatio;
        }

        protected void CalcLaserAttackTime(out uint t1EndTime, out uint t2EndTime, out uint t3Endtime)
        {
            var damageInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataLaserDamageInfo(m_confInfo.LaserDamageInfoId);
            // End times are cumulative, e.g. step times 200, 300 and 500 give end times 200, 500
            // and 1000.
            t1EndTime = damageInfo.LaserStep1Time;
            t2EndTime = t1EndTime + damageInfo.LaserStep2Time;
            t3Endtime = t2EndTime + damageInfo.LaserStep3Time;
        }

        protected float CalcDamageMultiByTime(uint t1EndTime, uint t2EndTime, uint t3Endtime, uint processTime)
        {
            float multi = 0;
            var damageInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataLaserDamageInfo(m_confInfo.LaserDamageInfoId);
            // Up to t1 the step-1 multiplier applies, up to t3 the step-3 multiplier applies, and
            // after t3 the result is 0.
            if (processTime <= t1EndTime)
            {
                multi = damageInfo.LaserStep1DamageMulti;
            }
            else if (processTime <= t2EndTime)
            {
                // Between t1 and t2 the multiplier ramps linearly from the step-1 to the step-3
                // value, e.g. t1 200, t2 500, multipliers 0.5 and 1.5 at time 350 give 0.5 +
                // 150/300 × 1.0 = 1.0; the float cast keeps the fraction from becoming integer
                // division.
                multi = damageInfo.LaserStep1DamageMulti + (processTime - (float)t1EndTime) / (t2EndTime - t1EndTime) 
                    * (damageInfo.LaserStep3DamageMulti - damageInfo.LaserStep1DamageMulti);
            }
            else if (processTime <= t3Endtime)
            {
                multi = damageInfo.LaserStep3DamageMulti;
            }
            else
            {
                multi = 0;
            }
            return multi;
        }

        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
        {
            result = 0f;
            // An empty slot group has no weapon config, so the property is reported as not found
            // with result 0.
            if (m_staticGroup.IsGroupEmpty())
            {
                return false;
            }

            var confInfo = m_staticGroup.GetConfInfo<ConfigDataWeaponInfo>();
            bool ret = WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4LaserWeapon(confInfo, propertiesId, out result);
            return ret;
        }

        protected override bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result)
        {
            result = 0f;
            // Laser ammo properties are read from the general ammo config, unlike drone ammo.
            var ammoConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(m_staticGroup.GetAmmoConfId());
            var ret = WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4LaserAmmo(ammoConfInfo, propertiesId, out result);
            return ret;
        }
    }
}
