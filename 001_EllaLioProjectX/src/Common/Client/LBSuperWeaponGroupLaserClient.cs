using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super laser: applies the synced launch, opens one beam per unit (the
    /// beam pierces to extra targets) and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperWeaponGroupLaserClient : LBSuperWeaponGroupBase, ILBSpaceProcessLaserLaunchSource, ILBSpaceProcessWeaponLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperWeaponGroupLaserClient, LBSpaceProcessSuperLaserLaunch> EventOnLaunchCancel;

        public event Action<LBSuperWeaponGroupLaserClient, LBSpaceProcessSuperLaserSingleFire> EventOnSingleFireCancel;

        public event Action<LBSuperWeaponGroupLaserClient, LBSpaceProcessSuperLaserLaunch, ushort> EventOnUnitStartCharge;

        public event Action<LBSuperWeaponGroupLaserClient, LBSpaceProcessSuperLaserLaunch, LBSpaceProcessSuperLaserSingleFire, ushort> EventOnUnitFire;

        public event Action<LBInSpaceWeaponEquipGroupBase, LBSpaceProcessWeaponLaunchBase> EventOnWeaponLaunch;

        public LBSuperWeaponGroupLaserClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        /// <summary>
        /// Applies a launch the server decided: the energy bar is emptied, the process is
        /// registered and tracked until it ends, and listeners hear of the launch. A dead owner
        /// ignores it and returns false.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessSuperLaserLaunch process)
        {
            if (m_ownerShip.IsDead())
            {
                return false;
            }
            ClearEnergy();
            m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            m_processingList.Add(process);
            FireEventOnLaunch2Target(this, process.GetDestTarget());
            if (EventOnWeaponLaunch != null)
            {
                EventOnWeaponLaunch(this, process);
            }
            FireEventOnLaynchCycleStart(this);
            return true;
        }

        public void OnProcessUnitStartCharge(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            if (EventOnUnitStartCharge != null)
            {
                EventOnUnitStartCharge(this, process as LBSpaceProcessSuperLaserLaunch, unitIndex);
            }
        }

        /// <summary>
        /// Starts one beam: a dead owner or a target no longer valid cancels the launch instead.
        /// The beam takes the launch's damage, its three attack phase ends and its critical rate,
        /// and the extra targets the launch pierces.
        /// </summary>
        public void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            LBSpaceProcessSuperLaserLaunch launchProcess = process as LBSpaceProcessSuperLaserLaunch;
            if (launchProcess == null)
            {
                return;
            }
            if (m_ownerShip.GetLBBasicCtx().IsDead() || !IsTargetValidInWave(launchProcess.GetDestTarget()))
            {
                CancelProcess(process);
                return;
            }
            LBProcessSingleUnitLaunchInfo unitLaunchInfo = launchProcess.GetBulletInfoByIndex(unitIndex);
            uint unitLaunchTime = unitLaunchInfo != null ? unitLaunchInfo.LaunchTimeAbs : m_ownerShip.GetSpaceCtx().GetCurrTime();
            LBSpaceProcessSuperLaserSingleFire singleFireProcess = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessSuperLaserSingleFire>();
            singleFireProcess.Initilize(unitIndex, unitLaunchTime, LBSpaceProcess.AllocInstanceId(), launchProcess.GetSrcTarget(), launchProcess.GetDestTarget(), this);
            singleFireProcess.SetDamage(launchProcess.GetDamageInfo());
            singleFireProcess.SetAttackTime(launchProcess.GetT1EndTime(), launchProcess.GetT2EndTime(), launchProcess.GetT3EndTime());
            singleFireProcess.SetCriticalRate(launchProcess.GetCriticalRateFinal());
            singleFireProcess.SetExtraBulletHitTarget(launchProcess.GetExtraBulletHitTarget(), launchProcess.GetDamageInfoForExtraTargets());
            m_ownerShip.GetLBProcessContainer().RegistProcess(singleFireProcess);
            m_processingList.Add(singleFireProcess);
            if (EventOnUnitFire != null)
            {
                EventOnUnitFire(this, launchProcess, singleFireProcess, unitIndex);
            }
        }

        /// <summary>
        /// One beam tick: the main target and every extra target still valid take the beam's
        /// damage. The damage itself is settled by the server; the client shows the hits.
        /// </summary>
        public void OnProcessUnitFireOnHit(LBSpaceProcessLaserSingleFire process, uint processTime)
        {
            ILBSpaceTarget destTarget = process.GetDestTarget();
            if (!IsTargetValidInWave(destTarget))
            {
                CancelProcess(process);
                return;
            }
            destTarget.OnHitByLaser(process.GetSrcTarget(), ShipEquipSlotType.ShipEquipSlotType_Super, 0, false, 0f, process.GetDamageInfo(), process);
            LBSpaceProcessSuperLaserSingleFire superProcess = process as LBSpaceProcessSuperLaserSingleFire;
            if (superProcess == null || superProcess.GetExtraBulletHitTarget() == null)
            {
                return;
            }
            var extraTargets = superProcess.GetExtraBulletHitTarget();
            var extraDamages = superProcess.GetDamageInfoForExtraTargets();
            for (int i = 0; i < extraTargets.Count; i++)
            {
                if (!IsTargetValidInWave(extraTargets[i]))
                {
                    continue;
                }
                LBBulletDamageInfo damageInfo = (extraDamages != null && i < extraDamages.Count) ? extraDamages[i] : process.GetDamageInfo();
                extraTargets[i].OnHitByLaser(process.GetSrcTarget(), ShipEquipSlotType.ShipEquipSlotType_Super, 0, false, 0f, damageInfo, process);
            }
        }

        /// <summary>
        /// The launch process closes the launch cycle; a finished beam only leaves the processing
        /// list.
        /// </summary>
        public void OnProcessEnd(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            if (process.GetProcessType() == LBSpaceProcessType.SuperLaserLaunch)
            {
                FireEventOnLaunchCycleEnd(this, false);
            }
        }

        /// <summary>
        /// A cancelled launch ends the cycle as cancelled; a cancelled beam is reported on its own.
        /// </summary>
        public void OnProcessCancel(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            if (process.GetProcessType() == LBSpaceProcessType.SuperLaserLaunch)
            {
                if (EventOnLaunchCancel != null)
                {
                    EventOnLaunchCancel(this, process as LBSpaceProcessSuperLaserLaunch);
                }
                FireEventOnLaunchCycleEnd(this, true);
            }
            else if (process.GetProcessType() == LBSpaceProcessType.SuperLaserSingleFire)
            {
                if (EventOnSingleFireCancel != null)
                {
                    EventOnSingleFireCancel(this, process as LBSpaceProcessSuperLaserSingleFire);
                }
            }
        }

        public override bool IsNeedTargetOnLaunch()
        {
            return true;
        }

        public override bool IsHostile()
        {
            return true;
        }

        /// <summary>
        /// A super weapon has no group cooldown: it fires again once its energy bar is full.
        /// </summary>
        public override uint CalcGroupCD()
        {
            return 0;
        }

        protected override uint CalcWaveCD()
        {
            return (uint)CalcPropertiesById(PropertiesId.PropertiesId_LaserCD4NextWave_Final);
        }

        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            // This weapon never misses; only the critical roll is random.
            return 1f;
        }

        protected override float CalcCriticalRate(ILBSpaceTarget target)
        {
            return Formula.CalcCriticalFinalWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_LaserCritical_Final));
        }

        /// <summary>
        /// The laser damage (or its no-cache/frame-cache replacement) against the target, raised
        /// by the captain's driving licence bonus: a bonus of 0.2 turns 100 into 120.
        /// </summary>
        protected override float CalcDamageTotal(ILBSpaceTarget target)
        {
            PropertiesId propertyId = m_ownerShip.GetLBPropertiesCalc().GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_LaserDamage_Final);
            float damageTotal = m_propertiesCalc.CalcPropertiesById((int)propertyId, target);
            damageTotal *= 1f + GetDrivingLicenseDamageMulti();
            return damageTotal;
        }

        protected override float CalcCriticalDamageTotal(ILBSpaceTarget target)
        {
            float damageTotal = CalcDamageTotal(target);
            float ratio = Formula.CalcCriticalDamageRatioFinalWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_LaserCriticalDamageRatio_Final));
            return damageTotal * (1f + ratio);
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

        /// <summary>
        /// The super weapon config and the ammo it names both feed the laser base properties.
        /// </summary>
        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
        {
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4SuperLaserWeapon(m_confInfo, propertiesId, out result);
        }

        /// <summary>
        /// The ammo properties are already read with the weapon config above.
        /// </summary>
        protected override bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result)
        {
            result = 0f;
            return false;
        }
    }
}
