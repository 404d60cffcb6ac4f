/*
 * Implements a drone weapon group on top of the shared weapon-group base, taking every
 * drone-specific value from configuration or from drone property ids. The drone record in
 * m_droneInfo is loaded from the slot group's ammo id at construction. It is cleared when ammo is
 * unloaded and reloaded from the new item id on reload, so the methods that read it (type, fly
 * speed, formup time, attack cooldown) need ammo to be loaded. Launch readiness adds one rule to
 * the base check: no processes from an earlier launch may still be tracked in m_processingList.
 * Hit, critical, damage, range and energy values swap in the drone property ids, and wave-group
 * damage is estimated over a drone's fight time.
 */
using System;
using EllaLio.ConfigData;
using UnityEngine;

using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBWeaponGroupDroneBase : LBWeaponGroupBase
    {
        /// <summary>
        /// Config record of the currently loaded drone ammo; it is null between a successful
        /// UnloadAmmo and the next successful ReloadAmmo, so callers of the readers below must have
        /// ammo loaded.
        /// </summary>
        protected ConfigDataDroneInfo m_droneInfo;

        public LBWeaponGroupDroneBase(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
            : base(ownerShip, staticSlotGroup)
        {
            m_droneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(staticSlotGroup.GetAmmoConfId());
        }

        public override bool IsNeedTargetOnLaunch()
        {
            return true;
        }

        public DroneType GetDroneType()
        {
            return m_droneInfo.Type;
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

            // Blocks a new launch while processes from an earlier launch are still tracked; -613
            // is the code reported in that case.
            if (m_processingList.Count > 0)
            {
                errCode = -613;
                return false;
            }

            return true;
        }

        public override bool UnloadAmmo()
        {
            if (base.UnloadAmmo())
            {
                // Cleared only when the base unload succeeds, so the drone record stays in step
                // with the loaded ammo.
                m_droneInfo = null;
                return true;
            }

            return false;
        }

        public override bool ReloadAmmo(int itemConfigId, StoreItemType itemType, int count)
        {
            if (base.ReloadAmmo(itemConfigId, itemType, count))
            {
                // Refreshed from the new item id only after the base reload succeeds; on failure
                // the previous record is kept.
                m_droneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(itemConfigId);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Per-unit fire hook that does nothing here; derived groups override it.
        /// </summary>
        public virtual void OnProcessUnitFire(LBSpaceProcessDroneLaunchBase process, ushort unitIndex)
        {
        }

        /// <summary>
        /// Attackers fly for distance divided by drone speed, scaled by 1000 and truncated to
        /// ushort, e.g. distance 3000 at speed 1500 gives 2000; defenders, snipers and any other
        /// type get 0.
        /// </summary>
        protected virtual ushort CalcDroneFlyTime(ILBSpaceTarget target)
        {
            switch (m_droneInfo.Type)
            {
                case DroneType.DroneType_Attacker:
                    return (ushort)(m_ownerShip.GetLBSpaceObject().GetDistanceToTarget(target) / CalcDroneFlySpeed() * 1000f);
                case DroneType.DroneType_Defender:
                case DroneType.DroneType_Sniper:
                    return 0;
                default:
                    return 0;
            }
        }

        protected float CalcDroneFlySpeed()
        {
            return m_droneInfo.DroneSpeed;
        }

        protected ushort CalcDroneFightTime()
        {
            return (ushort)CalcPropertiesById(PropertiesId.PropertiesId_DroneLifeDuration_Final);
        }

        protected ushort CalcDroneFormupTime()
        {
            // Attackers use the attack-drone formup constant, defenders and snipers share the
            // defence-drone constant, and other types get 0.
            switch (m_droneInfo.Type)
            {
                case DroneType.DroneType_Attacker:
                    return (ushort)ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_AttackDroneFormupTime).Value;
                case DroneType.DroneType_Defender:
                case DroneType.DroneType_Sniper:
                    return (ushort)ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_DefenceDroneFormupTime).Value;
                default:
                    return 0;
            }
        }

        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            float hitRateBase = CalcPropertiesById(PropertiesId.PropertiesId_DroneHit_Final);
            float targetVolumnRatio = 1f;
            // With no target the volume ratio stays 1, leaving only the base drone hit rate in the
            // formula.
            if (target != null)
            {
                targetVolumnRatio = CalcTargetVolumnRatioFinal(PropertiesId.PropertiesId_DroneFireCtrlAccuracy_Final
                    , GetWeaponTransverseVelocity(), target);
            }

            return Formula.CalcDroneHitFinalWithTarget(hitRateBase, targetVolumnRatio);
        }
        
        protected override float CalcCriticalRate(ILBSpaceTarget target)
        {
            float criticalRateBase = CalcPropertiesById(PropertiesId.PropertiesId_DroneCritical_Final);
            // No personal component is applied to drone criticals, so the ratio is fixed at 0.
            float personalRatio = 0f;
            float finalCriticalRate = Formula.CalcCriticalFinalWithTarget(criticalRateBase, personalRatio);
            return finalCriticalRate;
        }

        protected override float CalcDamageTotal(ILBSpaceTarget target)
        {
            // The ship's properties calculator may substitute another property id for drone
            // damage; that value is computed against the target and then scaled by the
            // target-shield damage multiplier.
            PropertiesId propId = m_ownerShip.GetLBPropertiesCalc()
                .GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_DroneDamage_Final);
            float damageTotal = m_propertiesCalc.CalcPropertiesById((int)propId, target);
            damageTotal = CalcDamageIncludeTargetShieldRatioDmgMulti(target, damageTotal);

            return damageTotal;
        }

        protected override float CalcCriticalDamageTotal(ILBSpaceTarget target)
        {
            float damageTotal = CalcDamageTotal(target);
            float damageRatio = Formula.CalcCriticalDamageRatioFinalWithTarget(
                CalcPropertiesById(PropertiesId.PropertiesId_DroneCriticalDamageRatio_Final), 0f);
            // Critical damage is normal damage times one plus the ratio, e.g. 100 with ratio 0.5
            // gives 150.
            damageTotal = damageTotal * (1f + damageRatio);
            return damageTotal;
        }

        protected override float CalcDamageComposeHeat()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_DroneAmmoHeatDamageOccupancy_Base);
        }

        protected override float CalcDamageComposeKinetic()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_DroneAmmoKineticDamageOccupancy_Base);
        }

        protected override float CalcFireRangeMax()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_DroneAmmoControlRange_Final);
        }

        protected override float CalcFireCtrlAccuracy()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_DroneFireCtrlAccuracy_Final);
        }

        protected override uint CalcWaveCD()
        {
            return (uint)CalcPropertiesById(PropertiesId.PropertiesId_DroneCD4NextWave_Final);
        }

        public override float CalcReloadAmmoCD()
        {
            // Drones have no reload cooldown.
            return 0f;
        }

        public override float CalcLaunchEnergyCost()
        {
            // Weapon groups on the player flagship launch at no energy cost.
            return IsPlayerFlagShipWeaponEquipGroup() ? 0 :
                CalcPropertiesById(PropertiesId.PropertiesId_DroneLaunchCostEnergy_Final);
        }


        public override float CalcWaveGroupDamage()
        {
            // Estimate is fire count × damage × fight time ÷ attack cooldown, e.g. 2 × 50 × 10000
            // ÷ 1000 = 1000; the drone record is read fresh by ammo id, and -1 is returned when it
            // is missing or the cooldown is not positive.
            int fireCount = GetTotalFireCount();
            var ammoConfId = GetAmmoConfId();
            var damageInfo = CalcPropertiesById(PropertiesId.PropertiesId_DroneDamage_Final);
            var droneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(ammoConfId);
            if (droneInfo == null)
            {
                return -1;
            }
            var fightTime = droneInfo.FightTime;
            var attackCD = droneInfo.AttackCD;
            if (attackCD > 0)
            {
                return fireCount * damageInfo * fightTime / attackCD;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Shared configurable constant for the gap between drone attacks, unlike the per-drone
        /// AttackCD read below.
        /// </summary>
        protected ushort CalcCD4NextDroneAttack()
        {
            return (ushort) ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_CD4NextDroneAttack).Value;
        }
        
        protected ushort CalcCD4DroneNextAttack()
        {
            return (ushort) m_droneInfo.AttackCD;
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
            bool ret = WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4DroneWeapon(confInfo, propertiesId, out result);
            return ret;
        }

        protected override bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result)
        {
            result = 0f;
            // Ammo properties for drones come from the drone record of the current ammo id rather
            // than the general ammo config.
            var ammoConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(m_staticGroup.GetAmmoConfId());
            var ret = WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4DroneAmmo(ammoConfInfo, propertiesId, out result);
            return ret;
        }
    }
}
