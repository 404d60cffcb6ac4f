/*
 * Super weapon that fires drones. On top of the base config it loads the drone record named by the
 * weapon's AmmoId, and its formulas read drone properties from the property calculator. Drones
 * launch without a target and always hit. Their damage is the final drone damage property scaled
 * by the captain's license bonus, and criticals add a further ratio. During a launch each unit
 * fire calls back here, and the process is cancelled once the owner is dead or the target fails
 * the wave checks.
 */
using EllaLio.ConfigData;
using EllaLio.Utils;
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBSuperWeaponGroupDroneBase : LBSuperWeaponGroupBase
    {
        protected ConfigDataDroneInfo m_droneAmmoInfo;

        public LBSuperWeaponGroupDroneBase(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
            // Runs after the base constructor, so m_confInfo is already loaded and its AmmoId
            // selects the drone record.
            m_droneAmmoInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(m_confInfo.AmmoId);
        }

        public override bool IsNeedTargetOnLaunch()
        {
            return false;
        }

        public override bool IsHostile()
        {
            return true;
        }

        public override StoreItemType GetAmmoType()
        {
            return StoreItemType.StoreItemType_DroneAmmo;
        }

        protected virtual ushort CalcBulletFlyTime(ILBSpaceTarget target)
        {
            // Distance over drone speed gives seconds, and times 1000 gives milliseconds truncated
            // to ushort. Example: distance 3000 at speed 1500 gives 2000.
            return (ushort)(m_ownerShip.GetLBSpaceObject().GetDistanceToTarget(target) / m_droneAmmoInfo.DroneSpeed * 1000);
        }

        protected ushort CalcDroneFightTime()
        {
            return (ushort)m_propertiesCalc.CalcPropertiesById(378, null);
        }

        protected ushort CalcDroneFormupTime()
        {
            ConfigDataConfigableConst formUpVelocity4Drone = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_AttackDroneFormupTime);
            return (ushort)formUpVelocity4Drone.Value;
        }

        public override uint CalcGroupCD()
        {
            // Drone groups have no group cooldown. Spacing between waves comes from CalcWaveCD
            // instead.
            return 0;
        }

        protected override uint CalcWaveCD()
        {
            return (uint)m_propertiesCalc.CalcPropertiesById(392, null);
        }

        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            // Drones always hit, whatever the target.
            return 1f;
        }

        protected override float CalcCriticalRate(ILBSpaceTarget target)
        {
            return Formula.CalcCriticalFinalWithTarget(m_propertiesCalc.CalcPropertiesById(360, null), 0);
        }

        protected override float CalcDamageTotal(ILBSpaceTarget target)
        {
            // The owner's property calculator may swap the final drone damage property for another
            // one. Whichever is chosen is computed against the target.
            PropertiesId propertyId = m_ownerShip.GetLBPropertiesCalc().GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_DroneDamage_Final);
            float damageTotal = m_propertiesCalc.CalcPropertiesById((int)propertyId, target);

            var drivingLicenseMulti = GetDrivingLicenseDamageMulti();
            // The license bonus is added to one: 100 damage with a 0.2 bonus gives 120, and no
            // license leaves it unchanged.
            damageTotal *= 1f + drivingLicenseMulti;
            return damageTotal;
        }

        protected override float CalcCriticalDamageTotal(ILBSpaceTarget target)
        {
            float damageTotal = CalcDamageTotal(target);
            float criticalDamageRatioFinal = Formula.CalcCriticalDamageRatioFinalWithTarget(m_propertiesCalc.CalcPropertiesById(365, null), 0);
            // Critical damage builds on the full normal damage, license bonus included: 120 with a
            // ratio of 0.5 gives 180.
            damageTotal *= 1f + criticalDamageRatioFinal;
            return damageTotal;
        }

        protected override float CalcDamageComposeHeat()
        {
            return m_propertiesCalc.CalcPropertiesById(52, null);
        }

        protected override float CalcDamageComposeKinetic()
        {
            return m_propertiesCalc.CalcPropertiesById(53, null);
        }

        protected override float CalcFireRangeMax()
        {
            return m_propertiesCalc.CalcPropertiesById(373, null);
        }

        protected override float CalcFireCtrlAccuracy()
        {
            return m_propertiesCalc.CalcPropertiesById(370, null);
        }

        /// <summary>
        /// This is one shared constant from config. CalcCD4DroneNextAttack instead reads the attack
        /// cooldown of this drone type.
        /// </summary>
        protected ushort CalcCD4NextDroneAttack()
        {
            ConfigDataConfigableConst droneCD = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_CD4NextDroneAttack);
            return (ushort)droneCD.Value;
        }

        protected ushort CalcCD4DroneNextAttack()
        {
            return (ushort)m_droneAmmoInfo.AttackCD;
        }

        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
        {
            result = 0f;
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4SuperDroneWeapon(m_confInfo, propertiesId, out result);
        }

        protected override bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result)
        {
            result = 0f;
            // Drone ammo adds no properties from config, so callers see false with a zero result.
            return false;
        }

        public virtual void OnProcessUnitFire(LBSpaceProcessDroneLaunchBase process, ushort unitIndex)
        {
            // A dead owner cancels the process before the target is examined.
            if (m_ownerShip.GetLBBasicCtx().IsDead())
            {
                CancelProcess(process);
                return;
            }

            if (!IsTargetValidInWave(process.GetDestTarget()))
            {
                CancelProcess(process);
                return;
            }
        }

        protected virtual bool IsTargetValidInWave(ILBSpaceTarget iLBSpaceTargetBase)
        {
            if (iLBSpaceTargetBase.IsDead())
            {
                return false;
            }

            // The configured value is a percentage of the maximum fire range. A value of 120 would
            // stretch a range of 5000 to 6000 before the target is dropped.
            float rate = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_WeaponEquipFireRangeCheckRatio).Value / 100f;
            if (!m_ownerShip.GetLBSpaceObject().CheckDistanceToTarget(iLBSpaceTargetBase, CalcFireRangeMax() * rate))
            {
                return false;
            }

            // A target that is alive and in range is still rejected if the space context no longer
            // resolves its object id.
            if (m_ownerShip.GetSpaceCtx().GetSpaceTargetById(iLBSpaceTargetBase.GetObjectId()) == null)
            {
                return false;
            }

            return true;
        }
    }
}
