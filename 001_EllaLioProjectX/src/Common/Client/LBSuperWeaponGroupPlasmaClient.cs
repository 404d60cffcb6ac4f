using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super plasma cannon: applies the synced launch, fires its units as
    /// bullet flights and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperWeaponGroupPlasmaClient : LBSuperWeaponGroupBase, ILBSpaceProcessWeaponLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperWeaponGroupPlasmaClient, LBSpaceProcessSuperWeaponLaunchBase> EventOnLaunchCancel;

        public event Action<LBSuperWeaponGroupPlasmaClient, LBSpaceProcessSuperWeaponLaunchBase, ushort> EventOnUnitStartCharge;

        public event Action<LBSuperWeaponGroupPlasmaClient, LBSpaceProcessSuperWeaponLaunchBase, LBSpaceProcessBulletFly, ushort> EventOnUnitFire;

        public event Action<LBInSpaceWeaponEquipGroupBase, LBSpaceProcessWeaponLaunchBase> EventOnWeaponLaunch;

        public LBSuperWeaponGroupPlasmaClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        /// <summary>
        /// Applies a launch the server decided: the energy bar is emptied, the process is
        /// registered and tracked until it ends, and listeners hear of the launch. A dead owner
        /// ignores it and returns false.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessSuperPlasmaLaunch process)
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
                EventOnUnitStartCharge(this, process as LBSpaceProcessSuperWeaponLaunchBase, unitIndex);
            }
        }

        /// <summary>
        /// Fires one unit as a bullet flight with the hit and critical rolled for it at launch.
        /// A dead owner or a target no longer valid cancels the launch instead.
        /// </summary>
        public void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            LBSpaceProcessSuperWeaponLaunchBase launchProcess = process as LBSpaceProcessSuperWeaponLaunchBase;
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
            LBSpaceProcessBulletFly bulletFlyProcess = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessBulletFly>();
            bulletFlyProcess.Initilize(unitLaunchInfo.LaunchTimeAbs, LBSpaceProcess.AllocInstanceId(), launchProcess.GetSrcTarget(), launchProcess.GetDestTarget(), unitLaunchInfo.Index, null, ShipEquipSlotType.ShipEquipSlotType_Super, 0);
            bulletFlyProcess.SetSourceWeaponCategory(GetWeaponCategory());
            bulletFlyProcess.SetBulletDamage(unitLaunchInfo.GetHit(), unitLaunchInfo.GetCritical(), launchProcess.GetDamageInfo(), null);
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
            if (process.GetProcessType() == LBSpaceProcessType.SuperPlasmaLaunch)
            {
                FireEventOnLaunchCycleEnd(this, false);
            }
        }

        public void OnProcessCancel(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            if (process.GetProcessType() == LBSpaceProcessType.SuperPlasmaLaunch)
            {
                if (EventOnLaunchCancel != null)
                {
                    EventOnLaunchCancel(this, process as LBSpaceProcessSuperWeaponLaunchBase);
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
            return (uint)CalcPropertiesById(PropertiesId.PropertiesId_PlasmaCD4NextWave_Final);
        }

        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            // A super weapon shot has no per-target volume ratio, so the final hit property is
            // taken as it is.
            return Formula.CalcRailgunPlasmaCannonHitWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_PlasmaHit_Final), 1f);
        }

        protected override float CalcCriticalRate(ILBSpaceTarget target)
        {
            return Formula.CalcCriticalFinalWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_PlasmaCritical_Final));
        }

        /// <summary>
        /// The plasma damage (or its no-cache/frame-cache replacement) against the target, raised
        /// by the captain's driving licence bonus: a bonus of 0.2 turns 100 into 120.
        /// </summary>
        protected override float CalcDamageTotal(ILBSpaceTarget target)
        {
            PropertiesId propertyId = m_ownerShip.GetLBPropertiesCalc().GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_PlasmaDamage_Final);
            float damageTotal = m_propertiesCalc.CalcPropertiesById((int)propertyId, target);
            damageTotal *= 1f + GetDrivingLicenseDamageMulti();
            return damageTotal;
        }

        protected override float CalcCriticalDamageTotal(ILBSpaceTarget target)
        {
            float damageTotal = CalcDamageTotal(target);
            float ratio = Formula.CalcCriticalDamageRatioFinalWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_PlasmaCriticalDamageRatio_Final));
            return damageTotal * (1f + ratio);
        }

        protected override float CalcDamageComposeHeat()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_PlasmaAmmoHeatDamageOccupancy_Base);
        }

        protected override float CalcDamageComposeKinetic()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_PlasmaAmmoKineticDamageOccupancy_Base);
        }

        protected override float CalcFireRangeMax()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_PlasmaMaxFireRange_Final);
        }

        protected override float CalcFireCtrlAccuracy()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_PlasmaFireCtrlAccuracy_Final);
        }

        /// <summary>
        /// The super weapon config and the ammo it names both feed the plasma base properties.
        /// </summary>
        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
        {
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4SuperPlasmaWeapon(m_confInfo, propertiesId, out result);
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
