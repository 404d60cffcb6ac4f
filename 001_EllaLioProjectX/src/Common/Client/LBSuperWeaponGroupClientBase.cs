using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// What the client sides of the super railgun, plasma cannon, missile battery and laser share:
    /// applying the synced launch, relaying a unit's charge, the fired unit and the launch's end
    /// or cancel to listeners, and the weapon properties read under the ids of the weapon's kind.
    /// TClient is the deriving class, TLaunch the launch process its listeners receive and
    /// TUnitProcess the process a fired unit starts.
    /// </summary>
    public abstract class LBSuperWeaponGroupClientBase<TClient, TLaunch, TUnitProcess> : LBSuperWeaponGroupBase, ILBSpaceProcessWeaponLaunchSource, ILBSpaceProcessSource
        where TClient : LBSuperWeaponGroupClientBase<TClient, TLaunch, TUnitProcess>
        where TLaunch : LBSpaceProcessSuperWeaponLaunchBase
        where TUnitProcess : LBSpaceProcess
    {
        private readonly LBSpaceProcessType m_launchProcessType;
        private readonly PropertiesId m_cd4NextWavePropertiesId;
        private readonly PropertiesId m_criticalPropertiesId;
        private readonly PropertiesId m_damagePropertiesId;
        private readonly PropertiesId m_criticalDamageRatioPropertiesId;
        private readonly PropertiesId m_ammoHeatDamageOccupancyPropertiesId;
        private readonly PropertiesId m_ammoKineticDamageOccupancyPropertiesId;
        private readonly PropertiesId m_maxFireRangePropertiesId;
        private readonly PropertiesId m_fireCtrlAccuracyPropertiesId;

        public event Action<TClient, TLaunch> EventOnLaunchCancel;

        public event Action<TClient, TLaunch, ushort> EventOnUnitStartCharge;

        public event Action<TClient, TLaunch, TUnitProcess, ushort> EventOnUnitFire;

        public event Action<LBInSpaceWeaponEquipGroupBase, LBSpaceProcessWeaponLaunchBase> EventOnWeaponLaunch;

        /// <summary>
        /// launchProcessType is the process that opens and closes the launch cycle; the property
        /// ids are the final (or base) properties of the weapon's kind.
        /// </summary>
        protected LBSuperWeaponGroupClientBase(ILBInSpaceShip ownerShip, LBSpaceProcessType launchProcessType, PropertiesId cd4NextWavePropertiesId, PropertiesId criticalPropertiesId, PropertiesId damagePropertiesId, PropertiesId criticalDamageRatioPropertiesId, PropertiesId ammoHeatDamageOccupancyPropertiesId, PropertiesId ammoKineticDamageOccupancyPropertiesId, PropertiesId maxFireRangePropertiesId, PropertiesId fireCtrlAccuracyPropertiesId)
            : base(ownerShip)
        {
            m_launchProcessType = launchProcessType;
            m_cd4NextWavePropertiesId = cd4NextWavePropertiesId;
            m_criticalPropertiesId = criticalPropertiesId;
            m_damagePropertiesId = damagePropertiesId;
            m_criticalDamageRatioPropertiesId = criticalDamageRatioPropertiesId;
            m_ammoHeatDamageOccupancyPropertiesId = ammoHeatDamageOccupancyPropertiesId;
            m_ammoKineticDamageOccupancyPropertiesId = ammoKineticDamageOccupancyPropertiesId;
            m_maxFireRangePropertiesId = maxFireRangePropertiesId;
            m_fireCtrlAccuracyPropertiesId = fireCtrlAccuracyPropertiesId;
        }

        /// <summary>
        /// Applies a launch the server decided: the energy bar is emptied, the process is
        /// registered and tracked until it ends, and listeners hear of the launch. A dead owner
        /// ignores it and returns false.
        /// </summary>
        protected bool ApplySyncLaunch(LBSpaceProcessSuperWeaponLaunchBase process)
        {
            if (m_ownerShip.IsDead())
            {
                return false;
            }
            ClearEnergy();
            StartSyncLaunch(process, process.GetDestTarget(), () => EventOnWeaponLaunch?.Invoke(this, process));
            return true;
        }

        public void OnProcessUnitStartCharge(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            if (EventOnUnitStartCharge != null)
            {
                EventOnUnitStartCharge((TClient)this, process as TLaunch, unitIndex);
            }
        }

        public abstract void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex);

        /// <summary>
        /// The launch a unit fires from; null, and the unit does not fire, when the process is not
        /// this weapon's launch, or when the owner is dead or (if checkDestTarget) the launch
        /// target is no longer valid, which cancels the launch.
        /// </summary>
        protected TLaunch GetLaunchToFireUnit(LBSpaceProcessWeaponLaunchBase process, bool checkDestTarget)
        {
            TLaunch launchProcess = process as TLaunch;
            if (launchProcess == null)
            {
                return null;
            }
            if (m_ownerShip.GetLBBasicCtx().IsDead() || (checkDestTarget && !IsTargetValidInWave(launchProcess.GetDestTarget())))
            {
                CancelProcess(process);
                return null;
            }
            return launchProcess;
        }

        protected void FireEventOnUnitFire(TLaunch launchProcess, TUnitProcess unitProcess, ushort unitIndex)
        {
            if (EventOnUnitFire != null)
            {
                EventOnUnitFire((TClient)this, launchProcess, unitProcess, unitIndex);
            }
        }

        /// <summary>
        /// Only the launch process closes the launch cycle; a normal end passes false.
        /// </summary>
        public virtual void OnProcessEnd(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            if (process.GetProcessType() == m_launchProcessType)
            {
                FireEventOnLaunchCycleEnd(this, false);
            }
        }

        /// <summary>
        /// A cancelled launch is reported to listeners and ends the cycle as cancelled.
        /// </summary>
        public virtual void OnProcessCancel(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            if (process.GetProcessType() == m_launchProcessType)
            {
                if (EventOnLaunchCancel != null)
                {
                    EventOnLaunchCancel((TClient)this, process as TLaunch);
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
            return (uint)CalcPropertiesById(m_cd4NextWavePropertiesId);
        }

        /// <summary>
        /// The missile battery and the laser never miss; only the critical roll is random. The
        /// railgun and the plasma cannon roll their hit too.
        /// </summary>
        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            return 1f;
        }

        protected override float CalcCriticalRate(ILBSpaceTarget target)
        {
            return Formula.CalcCriticalFinalWithTarget(CalcPropertiesById(m_criticalPropertiesId));
        }

        /// <summary>
        /// The weapon's damage (or its no-cache/frame-cache replacement) against the target, raised
        /// by the captain's driving licence bonus: a bonus of 0.2 turns 100 into 120.
        /// </summary>
        protected override float CalcDamageTotal(ILBSpaceTarget target)
        {
            PropertiesId propertyId = m_ownerShip.GetLBPropertiesCalc().GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(m_damagePropertiesId);
            float damageTotal = m_propertiesCalc.CalcPropertiesById((int)propertyId, target);
            damageTotal *= 1f + GetDrivingLicenseDamageMulti();
            return damageTotal;
        }

        protected override float CalcCriticalDamageTotal(ILBSpaceTarget target)
        {
            float damageTotal = CalcDamageTotal(target);
            float ratio = Formula.CalcCriticalDamageRatioFinalWithTarget(CalcPropertiesById(m_criticalDamageRatioPropertiesId));
            return damageTotal * (1f + ratio);
        }

        protected override float CalcDamageComposeHeat()
        {
            return CalcPropertiesById(m_ammoHeatDamageOccupancyPropertiesId);
        }

        protected override float CalcDamageComposeKinetic()
        {
            return CalcPropertiesById(m_ammoKineticDamageOccupancyPropertiesId);
        }

        protected override float CalcFireRangeMax()
        {
            return CalcPropertiesById(m_maxFireRangePropertiesId);
        }

        protected override float CalcFireCtrlAccuracy()
        {
            return CalcPropertiesById(m_fireCtrlAccuracyPropertiesId);
        }

        /// <summary>
        /// The ammo properties are already read with the weapon config.
        /// </summary>
        protected override bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result)
        {
            result = 0f;
            return false;
        }
    }
}
