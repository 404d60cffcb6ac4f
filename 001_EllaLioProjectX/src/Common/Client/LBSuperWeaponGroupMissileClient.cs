using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super missile battery: applies the synced launch, fires each missile at
    /// the target the launch allotted to it and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperWeaponGroupMissileClient : LBSuperWeaponGroupBase, ILBSpaceProcessWeaponLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperWeaponGroupMissileClient, LBSpaceProcessSuperMissileLaunch> EventOnLaunchCancel;

        public event Action<LBSuperWeaponGroupMissileClient, LBSpaceProcessSuperMissileLaunch, ushort> EventOnUnitStartCharge;

        public event Action<LBSuperWeaponGroupMissileClient, LBSpaceProcessSuperMissileLaunch, LBSpaceProcessBulletFly, ushort> EventOnUnitFire;

        public event Action<LBInSpaceWeaponEquipGroupBase, LBSpaceProcessWeaponLaunchBase> EventOnWeaponLaunch;

        public LBSuperWeaponGroupMissileClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        /// <summary>
        /// Applies a launch the server decided: the energy bar is emptied, the process is
        /// registered and tracked until it ends, and listeners hear of the launch. A dead owner
        /// ignores it and returns false.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessSuperMissileLaunch process)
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
                EventOnUnitStartCharge(this, process as LBSpaceProcessSuperMissileLaunch, unitIndex);
            }
        }

        /// <summary>
        /// Fires one unit as a bullet flight with the hit and critical rolled for it at launch.
        /// A dead owner cancels the launch; a missile whose own target is gone is skipped.
        /// </summary>
        public void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            LBSpaceProcessSuperMissileLaunch launchProcess = process as LBSpaceProcessSuperMissileLaunch;
            if (launchProcess == null)
            {
                return;
            }
            if (m_ownerShip.GetLBBasicCtx().IsDead())
            {
                CancelProcess(process);
                return;
            }
            LBProcessSingleMissileUnitLaunchInfo unitLaunchInfo = launchProcess.GetBulletInfoByIndex(unitIndex) as LBProcessSingleMissileUnitLaunchInfo;
            if (unitLaunchInfo == null)
            {
                return;
            }
            // Every missile flies at the target the launch allotted to its unit.
            ILBSpaceTarget destTarget = unitLaunchInfo.GetDestTarget() ?? launchProcess.GetDestTarget();
            if (!IsTargetValidInWave(destTarget))
            {
                return;
            }
            LBSpaceProcessBulletFly bulletFlyProcess = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessBulletFly>();
            bulletFlyProcess.Initilize(unitLaunchInfo.LaunchTimeAbs, LBSpaceProcess.AllocInstanceId(), launchProcess.GetSrcTarget(), destTarget, unitLaunchInfo.Index, null, ShipEquipSlotType.ShipEquipSlotType_Super, 0);
            bulletFlyProcess.SetSourceWeaponCategory(GetWeaponCategory());
            bulletFlyProcess.SetBulletDamage(unitLaunchInfo.GetHit(), unitLaunchInfo.GetCritical(), unitLaunchInfo.GetDamageInfo() ?? launchProcess.GetDamageInfo(), null);
            bulletFlyProcess.SetBulletFlyTime(unitLaunchInfo.GetBulletFlyTime());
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
            if (process.GetProcessType() == LBSpaceProcessType.SuperMissileLaunch)
            {
                FireEventOnLaunchCycleEnd(this, false);
            }
        }

        public void OnProcessCancel(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            if (process.GetProcessType() == LBSpaceProcessType.SuperMissileLaunch)
            {
                if (EventOnLaunchCancel != null)
                {
                    EventOnLaunchCancel(this, process as LBSpaceProcessSuperMissileLaunch);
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
            return (uint)CalcPropertiesById(PropertiesId.PropertiesId_MissileCD4NextWave_Final);
        }

        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            // This weapon never misses; only the critical roll is random.
            return 1f;
        }

        protected override float CalcCriticalRate(ILBSpaceTarget target)
        {
            return Formula.CalcCriticalFinalWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_MissileCritical_Final));
        }

        /// <summary>
        /// The missile damage (or its no-cache/frame-cache replacement) against the target, raised
        /// by the captain's driving licence bonus: a bonus of 0.2 turns 100 into 120.
        /// </summary>
        protected override float CalcDamageTotal(ILBSpaceTarget target)
        {
            PropertiesId propertyId = m_ownerShip.GetLBPropertiesCalc().GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_MissileDamage_Final);
            float damageTotal = m_propertiesCalc.CalcPropertiesById((int)propertyId, target);
            damageTotal *= 1f + GetDrivingLicenseDamageMulti();
            return damageTotal;
        }

        protected override float CalcCriticalDamageTotal(ILBSpaceTarget target)
        {
            float damageTotal = CalcDamageTotal(target);
            float ratio = Formula.CalcCriticalDamageRatioFinalWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_MissileCriticalDamageRatio_Final));
            return damageTotal * (1f + ratio);
        }

        protected override float CalcDamageComposeHeat()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_MissileAmmoHeatDamageOccupancy_Base);
        }

        protected override float CalcDamageComposeKinetic()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_MissileAmmoKineticDamageOccupancy_Base);
        }

        protected override float CalcFireRangeMax()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_MissileMaxFireRange_Final);
        }

        protected override float CalcFireCtrlAccuracy()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_MissileFireCtrlAccuracy_Final);
        }

        /// <summary>
        /// The super weapon config and the ammo it names both feed the missile base properties.
        /// </summary>
        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
        {
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4SuperMissileWeapon(m_confInfo, propertiesId, out result);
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
