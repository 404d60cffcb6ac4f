/*
 * Base for a ship's super weapon. The constructor loads the weapon's config record through the
 * owning ship's SuperWeaponId, and most queries then read that record or the turret count copied
 * from it. Total units and shots are derived from turrets, units per turret and waves. The owner's
 * target selector decides whether a target exists within maximum fire range, and hit and critical
 * rolls draw from the space context.
 */
using EllaLio.ConfigData;
using EllaLio.Utils;
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBSuperWeaponGroupBase : LBSuperWeaponEquipGroupBase
    {
        /// <summary>
        /// Set once in the constructor and read by nearly every member. Derived constructors run
        /// after it, so they can already use it.
        /// </summary>
        protected ConfigDataSuperWeaponInfo m_confInfo;

        protected LBSuperWeaponGroupBase(ILBInSpaceShip ownerShip) : base(ownerShip)
        {
            int id = ownerShip.GetShipConfInfo().SuperWeaponId;
            m_confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSuperWeaponInfo(id);
            // The turret count comes from config, so GetEquipedItemCount reports the configured
            // number of turrets.
            m_equipedWeaponTurretCount = m_confInfo.TurretCount;
        }

        public sealed override bool CanMakeDamage()
        {
            return true;
        }

        public override bool IsSuperWeapon()
        {
            return true;
        }

        public override bool IsSuperEquip()
        {
            return false;
        }

        public WeaponCategory GetWeaponCategory()
        {
            return m_confInfo.Category;
        }

        public ConfigDataSuperWeaponInfo GetConfInfo()
        {
            return m_confInfo;
        }

        public int GetEquipedItemCount()
        {
            return m_equipedWeaponTurretCount;
        }

        public int GetTotalUnitCount()
        {
            // Example: 2 turrets with a UnitCount of 3 give 6 units.
            return m_equipedWeaponTurretCount * m_confInfo.UnitCount;
        }

        protected int GetTotalFireCount()
        {
            // Units times waves, cast back to int: 6 units over 4 waves give 24 shots.
            return (int)(GetTotalUnitCount() * GetWave());
        }

        public override int GetAmmoConfId()
        {
            return m_confInfo.AmmoId;
        }

        public int GetCD4NextUnit()
        {
            return m_confInfo.CD4NextUnit;
        }

        public int GetCD4NextTurret()
        {
            return m_confInfo.CD4NextTurret;
        }

        public uint GetWave()
        {
            return m_confInfo.WaveCount;
        }

        public bool IsExistAttackEnemyOnFireRangeMax(bool isPVPEnable)
        {
            // Asks the owner's target selector whether any enemy is attackable within the maximum
            // fire range. It passes this weapon's hostility and the PvP flag.
            return m_ownerShip.GetLBTargetSelect().IsExistAttackableEnemy(CalcFireRangeMax(), isPVPEnable, IsHostile());
        }

        protected override float GetConfMwEnergyNeed()
        {
            return m_confInfo.MWEnergyNeed;
        }

        protected override float GetConfMwEnergyGrow()
        {
            return m_confInfo.MWEnergyGrow;
        }

        protected override bool HasAvailableTarget(out int errCode)
        {
            // IsPVPEnable fills errCode, which is handed back to the caller. Its returned PvP flag
            // decides which enemies count.
            return IsExistAttackEnemyOnFireRangeMax(m_ownerShip.GetLBScene().IsPVPEnable(out errCode));
        }

        protected float CalcRealDamageElectric(ILBSpaceTarget target)
        {
            return m_propertiesCalc.CalcPropertiesById(439, null);
        }

        protected float CalcRealDamageHeat(ILBSpaceTarget target)
        {
            return m_propertiesCalc.CalcPropertiesById(437, null);
        }

        protected float CalcRealDamageKinetic(ILBSpaceTarget target)
        {
            return m_propertiesCalc.CalcPropertiesById(438, null);
        }

        protected bool CalcIsHit(float propertyHitRateFinal)
        {
            // A hit needs the random draw to be strictly below the rate: a rate of 0.3 hits on a
            // draw of 0.29 and misses on 0.3.
            return m_ownerShip.GetSpaceCtx().NextRandom() < propertyHitRateFinal;
        }

        protected bool CalcIsCritical(float propertyCriticalRateFinal)
        {
            return m_ownerShip.GetSpaceCtx().NextRandom() < propertyCriticalRateFinal;
        }

        protected override uint CalcChargeTime()
        {
            return m_confInfo.ChargeTime;
        }

        /// <summary>
        /// A super weapon is paid for with its own energy bar, which launching empties; it never
        /// costs fuel, not even on a flagship.
        /// </summary>
        public override float CalcLaunchFuelCost()
        {
            return 0f;
        }

        protected float CalcPercentageDamge()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_PercentDamage, null);
        }

        protected float GetChargeAndChannelBreakFactor()
        {
            return m_confInfo.ChargeAndChannelBreakFactor;
        }

        public float GetWeaponTransverseVelocity()
        {
            return m_confInfo.TransverseVelocity;
        }

        protected float CalcAllDamageMulti()
        {
            // The two multipliers are added, not multiplied: 0.1 and 0.2 give 0.3.
            return CalcPropertiesById(PropertiesId.PropertiesId_AllDamageMulti_ES, null) + CalcPropertiesById(PropertiesId.PropertiesId_AllDamageMulti_ED, null);
        }

        protected float GetDrivingLicenseDamageMulti()
        {
            int? licenseLevel = m_ownerShip.GetLBCaptain().GetDrivingLicenseLevel();
            // License levels count from 1 but the config list counts from 0. No level, level 0, or
            // a level beyond the list gives no bonus. Example: level 3 with five entries returns
            // entry [2].
            if (licenseLevel.HasValue && licenseLevel.Value > 0 && m_confInfo.DrivingLicenseDamageMulti.Count >= licenseLevel.Value)
            {
                return m_confInfo.DrivingLicenseDamageMulti[licenseLevel.Value - 1];
            }
            return 0;
        }

        protected abstract float CalcHitRateFinal(ILBSpaceTarget target);
        protected abstract float CalcCriticalRate(ILBSpaceTarget target);
        protected abstract float CalcDamageTotal(ILBSpaceTarget target);
        protected abstract float CalcCriticalDamageTotal(ILBSpaceTarget target);

        protected abstract float CalcDamageComposeHeat();
        protected abstract float CalcDamageComposeKinetic();

        protected abstract float CalcFireCtrlAccuracy();
    }
}
