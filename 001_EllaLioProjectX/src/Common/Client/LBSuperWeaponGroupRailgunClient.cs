using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super railgun: applies the synced launch, sends out one piercing shell
    /// per unit (it hits the main target and the extra targets behind it) and relays the process
    /// callbacks to listeners.
    /// </summary>
    public class LBSuperWeaponGroupRailgunClient : LBSuperWeaponGroupBase, ILBSpaceProcessWeaponLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperWeaponGroupRailgunClient, LBSpaceProcessSuperRailgunLaunch> EventOnLaunchCancel;

        public event Action<LBSuperWeaponGroupRailgunClient, LBSpaceProcessSuperRailgunLaunch, ushort> EventOnUnitStartCharge;

        public event Action<LBSuperWeaponGroupRailgunClient, LBSpaceProcessSuperRailgunLaunch, LBSpaceProcessSuperRailgunBulletFly, ushort> EventOnUnitFire;

        public event Action<LBInSpaceWeaponEquipGroupBase, LBSpaceProcessWeaponLaunchBase> EventOnWeaponLaunch;

        public LBSuperWeaponGroupRailgunClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        /// <summary>
        /// Applies a launch the server decided: the energy bar is emptied, the process is
        /// registered and tracked until it ends, and listeners hear of the launch. A dead owner
        /// ignores it and returns false.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessSuperRailgunLaunch process)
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
                EventOnUnitStartCharge(this, process as LBSpaceProcessSuperRailgunLaunch, unitIndex);
            }
        }

        /// <summary>
        /// Fires one shell: a dead owner or a target no longer valid cancels the launch instead.
        /// The shell carries the launch's damage for the main target and for the extra targets.
        /// </summary>
        public void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            LBSpaceProcessSuperRailgunLaunch launchProcess = process as LBSpaceProcessSuperRailgunLaunch;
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
            if (unitLaunchInfo == null)
            {
                return;
            }
            LBSpaceProcessSuperRailgunBulletFly bulletFlyProcess = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessSuperRailgunBulletFly>();
            bulletFlyProcess.Initilize(unitLaunchInfo.LaunchTimeAbs, LBSpaceProcess.AllocInstanceId(), launchProcess.GetSrcTarget(), launchProcess.GetDestTarget(), unitIndex, null);
            bulletFlyProcess.SetBulletDamageForMainTarget(unitLaunchInfo.GetCritical(), launchProcess.GetDamageInfo());
            if (launchProcess.GetExtraHitTarget() != null)
            {
                bulletFlyProcess.SetExtraBulletHitTarget(launchProcess.GetExtraHitTarget());
                bulletFlyProcess.SetBulletDamageForExtraTargets(launchProcess.GetDamageInfoForExtraTargets());
            }
            bulletFlyProcess.SetBulletFlyTime(launchProcess.GetBulletFlyTime());
            m_ownerShip.GetSpaceCtx().RegistProcess(bulletFlyProcess);
            if (EventOnUnitFire != null)
            {
                EventOnUnitFire(this, launchProcess, bulletFlyProcess, unitIndex);
            }
        }

        /// <summary>
        /// Only the launch process closes the launch cycle; a normal end passes false.
        /// </summary>
        public void OnProcessEnd(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            if (process.GetProcessType() == LBSpaceProcessType.SuperRailgunLaunch)
            {
                FireEventOnLaunchCycleEnd(this, false);
            }
        }

        public void OnProcessCancel(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            if (process.GetProcessType() == LBSpaceProcessType.SuperRailgunLaunch)
            {
                if (EventOnLaunchCancel != null)
                {
                    EventOnLaunchCancel(this, process as LBSpaceProcessSuperRailgunLaunch);
                }
                FireEventOnLaunchCycleEnd(this, true);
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
            return (uint)CalcPropertiesById(PropertiesId.PropertiesId_RailgunCD4NextWave_Final);
        }

        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            // A super weapon shot has no per-target volume ratio, so the final hit property is
            // taken as it is.
            return Formula.CalcRailgunPlasmaCannonHitWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_RailgunHit_Final), 1f);
        }

        protected override float CalcCriticalRate(ILBSpaceTarget target)
        {
            return Formula.CalcCriticalFinalWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_RailgunCritical_Final));
        }

        /// <summary>
        /// The railgun damage (or its no-cache/frame-cache replacement) against the target, raised
        /// by the captain's driving licence bonus: a bonus of 0.2 turns 100 into 120.
        /// </summary>
        protected override float CalcDamageTotal(ILBSpaceTarget target)
        {
            PropertiesId propertyId = m_ownerShip.GetLBPropertiesCalc().GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_RailgunDamage_Final);
            float damageTotal = m_propertiesCalc.CalcPropertiesById((int)propertyId, target);
            damageTotal *= 1f + GetDrivingLicenseDamageMulti();
            return damageTotal;
        }

        protected override float CalcCriticalDamageTotal(ILBSpaceTarget target)
        {
            float damageTotal = CalcDamageTotal(target);
            float ratio = Formula.CalcCriticalDamageRatioFinalWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_RailgunCriticalDamageRatio_Final));
            return damageTotal * (1f + ratio);
        }

        protected override float CalcDamageComposeHeat()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_RailgunAmmoHeatDamageOccupancy_Base);
        }

        protected override float CalcDamageComposeKinetic()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_RailgunAmmoKineticDamageOccupancy_Base);
        }

        protected override float CalcFireRangeMax()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_RailgunMaxFireRange_Final);
        }

        protected override float CalcFireCtrlAccuracy()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_RailgunFireCtrlAccuracy_Final);
        }

        /// <summary>
        /// The super weapon config and the ammo it names both feed the railgun base properties.
        /// </summary>
        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
        {
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4SuperRailgunWeapon(m_confInfo, propertiesId, out result);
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
