/*
 * Turns a ship's weapon slot group into a railgun that needs a target to launch and fires one
 * bullet flight per unit of a launch process. For each bullet index, OnProcessUnitFire checks the
 * owner ship and target. If either check fails it cancels the launch; otherwise it builds a flight
 * process, registers it with the ship's space context and raises the critical and damage events.
 * The Calc overrides give the base class its hit, critical, damage, range, cooldown and energy
 * values, each read from railgun property ids. Property lookups fall back to the group's weapon
 * config and its ammo config.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using UnityEngine;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBWeaponGroupRailgunBase : LBWeaponGroupBase
    {
        /// <summary>
        /// Raised for each fired bullet whose unit launch info is critical, before its flight
        /// process is registered.
        /// </summary>
        public event Action EventOnProcessUnitFireCritical;
        /// <summary>
        /// Raised after each bullet's flight process is registered, with this group and the damage
        /// info taken from the launch process.
        /// </summary>
        public event Action<LBInSpaceWeaponEquipGroupBase, LBBulletDamageInfo> EventOnCauseDamage;

        public LBWeaponGroupRailgunBase(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
            : base(ownerShip, staticSlotGroup)
        {
        }

        public override bool IsNeedTargetOnLaunch()
        {
            return true;
        }

        public override bool IsReadyForLaunch(out int errCode)
        {
            errCode = 0;

            if (!base.IsReadyForLaunch(out errCode))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fires one bullet of a launch, picked by bulletIndex. The out process stays null when the
        /// launch is cancelled, so callers must check it before use.
        /// </summary>
        public virtual void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort bulletIndex, out LBSpaceProcessBulletFly bulletFlyProcess)
        {
            bulletFlyProcess = null;

            var bulletProcess = process as LBSpaceProcessBulletGunLaunch;

            // If the owner ship is dead, the launch process is cancelled and no bullet is created.
            if (m_ownerShip.GetLBBasicCtx().IsDead())
            {
                CancelProcess(process);
                return;
            }

            // The target is checked again for every bullet, so a target that stops being valid
            // partway through the wave cancels the rest of the launch.
            if (!IsTargetValidInWave(bulletProcess.GetDestTarget()))
            {
                CancelProcess(process);
                return;
            }

            var unitLaunchInfo = bulletProcess.GetUnitLaunchInfoByIndex(bulletIndex);
            bulletFlyProcess = CreateBulletFlyProcess(bulletProcess, unitLaunchInfo);
            var dmgInfo = bulletProcess.GetDamageInfo();
            // Hit and critical come from this bullet's unit launch info. The damage info is read
            // from the launch process each time this method runs.
            bulletFlyProcess.SetBulletDamage(unitLaunchInfo.GetHit(), unitLaunchInfo.GetCritical(), dmgInfo, null);
            bulletFlyProcess.SetBulletFlyTime(bulletProcess.GetBulletFlyTime());

            if (unitLaunchInfo.GetCritical() && EventOnProcessUnitFireCritical != null)
            {
                EventOnProcessUnitFireCritical();
            }

            // Only after registration with the space context does the bullet flight become part of
            // the ship's space processes.
            m_ownerShip.GetSpaceCtx().RegistProcess(bulletFlyProcess);

            if (EventOnCauseDamage != null)
            {
                EventOnCauseDamage(this, dmgInfo);
            }
        }

        protected virtual LBSpaceProcessBulletFly CreateBulletFlyProcess(LBSpaceProcessBulletGunLaunch bulletGunLaunchProcess, LBProcessSingleUnitLaunchInfo unitLaunchInfo)
        {
            // The bullet starts at the unit's absolute launch time and gets a newly allocated
            // instance id. The slot type and group index link it back to this weapon group.
            var bulletFlyProcess = new LBSpaceProcessBulletFly(unitLaunchInfo.LaunchTimeAbs, LBSpaceProcess.AllocInstanceId(), bulletGunLaunchProcess.GetSrcTarget(), bulletGunLaunchProcess.GetDestTarget(), unitLaunchInfo.Index, null, m_staticGroup.GetSlotType(), m_staticGroup.GetGroupIndex());
            bulletFlyProcess.SetSourceWeaponCategory(GetWeaponCategory());
            return bulletFlyProcess;
        }

        protected virtual ushort CalcBulletFlyTime(ILBSpaceTarget target)
        {
            // Distance divided by speed gives seconds, and multiplying by 1000 gives milliseconds.
            // For example, distance 3000 at speed 1500 gives 2.0 s, which becomes 2000. The cast
            // drops any fraction.
            return (ushort)(m_ownerShip.GetLBSpaceObject().GetDistanceToTarget(target) / m_confInfo.BulletFlySpeed * 1000.0f);
        }

        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            var hitRateFinal = CalcPropertiesById(PropertiesId.PropertiesId_RailgunHit_Final);

            // A null target keeps the ratio at 1.0, so the final hit rate uses no target-size
            // adjustment.
            float volumeRatio = 1.0f;

            if (target != null)
            {
                volumeRatio = CalcTargetVolumnRatioFinal(PropertiesId.PropertiesId_RailgunFireCtrlAccuracy_Final, GetWeaponTransverseVelocity(), target);
            }

            return Formula.CalcRailgunPlasmaCannonHitWithTarget(hitRateFinal, volumeRatio);
        }

        protected override float CalcCriticalRate(ILBSpaceTarget target)
        {
            return Formula.CalcCriticalFinalWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_RailgunCritical_Final));
        }

        protected override float CalcDamageTotal(ILBSpaceTarget target)
        {
            // The owner's properties calculator may swap the railgun damage id for a replacement
            // id. That id is then evaluated against the target, and the result is scaled by the
            // target-shield multiplier.
            PropertiesId dmgPropId = m_ownerShip.GetLBPropertiesCalc().GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_RailgunDamage_Final);
            float dmg = m_propertiesCalc.CalcPropertiesById((int)dmgPropId, target);
            dmg = CalcDamageIncludeTargetShieldRatioDmgMulti(target, dmg);
            return dmg;
        }

        protected override float CalcCriticalDamageTotal(ILBSpaceTarget target)
        {
            var damageFinal = CalcDamageTotal(target);
            var damageRatio = Formula.CalcCriticalDamageRatioFinalWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_RailgunCriticalDamageRatio_Final));
            // The critical ratio is added on top of normal damage. For example, 100 damage with a
            // 0.5 ratio gives 150.
            damageFinal *= (1.0f + damageRatio);
            return damageFinal;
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

        protected override uint CalcWaveCD()
        {
            // The cooldown property is truncated to a whole uint.
            return (uint)CalcPropertiesById(PropertiesId.PropertiesId_RailgunCD4NextWave_Final);
        }

        public override float CalcReloadAmmoCD()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_RailgunAmmoReloadTime_Final);
        }

        public override float CalcLaunchEnergyCost()
        {
            // A player flagship weapon group launches at zero energy cost.
            return IsPlayerFlagShipWeaponEquipGroup() ? 0.0f : CalcPropertiesById(PropertiesId.PropertiesId_RailgunLaunchCostEnergy_Final);
        }

        public override float CalcWaveGroupDamage()
        {
            int totalFireCount = GetTotalFireCount();
            var ammoConfId = GetAmmoConfId();
            // Uses the plain railgun damage id with no target, replacement id or shield
            // multiplier. For example, 4 shots at 50 damage each give 200.
            float dmgPer = CalcPropertiesById(PropertiesId.PropertiesId_RailgunDamage_Final);
            return totalFireCount * dmgPer;
        }

        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
        {
            result = 0.0f;

            // An empty slot group has no weapon config, so it reports no property and returns 0.
            if (m_staticGroup.IsGroupEmpty())
            {
                return false;
            }

            var confInfo = m_staticGroup.GetConfInfo<ConfigDataWeaponInfo>();
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4RailgunWeapon(confInfo, propertiesId, out result);
        }

        protected override bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result)
        {
            result = 0.0f;
            // The ammo config is looked up by the ammo id stored in the static slot group.
            var ammoConfInfo = ConfigDataLoader.GetConfigDataAmmoInfo(m_staticGroup.GetAmmoConfId());
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4RailgunAmmo(ammoConfInfo, propertiesId, out result);
        }
    }
}
