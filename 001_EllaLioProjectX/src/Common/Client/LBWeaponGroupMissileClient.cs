/*
 * Adapts the railgun weapon-group client to missiles by pointing each calculation at missile
 * property ids and missile config tables. Most overrides read a single property through
 * CalcPropertiesById. Damage is evaluated against the target through a possibly replaced property
 * id and then scaled by the target shield multiplier. Critical damage builds on that result, and
 * fly time uses the missile speed from config.
 */
namespace EllaLio.ProjectX.Common.Client
{
    using EllaLio.ConfigData;

    public class LBWeaponGroupMissileClient : LBWeaponGroupRailgunClient
    {
        public LBWeaponGroupMissileClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup) : base(ownerShip, staticSlotGroup)
        {
        }

        public override float GetWeaponTransverseVelocity()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_MissileTransverseVelocity_Final, null);
        }

        protected override ushort CalcBulletFlyTime(ILBSpaceTarget target)
        {
            // Fly time is distance divided by the configured missile speed, scaled by 1000 and
            // truncated to ushort; 3000 units at speed 1500 gives 2 × 1000 = 2000.
            return (ushort) (m_ownerShip.GetLBSpaceObject().GetDistanceToTarget(target)/ CalcMissileFlySpeed() * 1000.0f);
        }

        protected float CalcMissileFlySpeed()
        {
            // Speed is the raw config value for the current ammo id, not a computed property.
            var confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(GetAmmoConfId());
            return confInfo.Speed;
        }

        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            // Missile hit rate is fixed at 1: the target is ignored and no transverse-velocity
            // ratio is applied, unlike the plasma and normal-attack overrides.
            return 1.0f;
        }

        protected override float CalcCriticalRate(ILBSpaceTarget target)
        {
            return Formula.CalcCriticalFinalWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_MissileCritical_Final, null));
        }

        protected override float CalcDamageTotal(ILBSpaceTarget target)
        {
            // The owner ship's properties calculator may swap the damage property id before it is
            // evaluated against the target.
            var damagePropId = m_ownerShip.GetLBPropertiesCalc().
                GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(
                    PropertiesId.PropertiesId_MissileDamage_Final);
            var damage = m_propertiesCalc.CalcPropertiesById((int)damagePropId, target);

            damage = CalcDamageIncludeTargetShieldRatioDmgMulti(target, damage);
            return damage;
        }

        protected override float CalcCriticalDamageTotal(ILBSpaceTarget target)
        {
            var damage = CalcDamageTotal(target);
            var ratio = Formula.CalcCriticalDamageRatioFinalWithTarget(
                CalcPropertiesById(PropertiesId.PropertiesId_MissileCriticalDamageRatio_Final, null));

            // Critical damage scales the target-adjusted damage by one plus the ratio; damage 100
            // with ratio 0.5 gives 150.
            damage *= 1.0f + ratio;
            return damage;
        }

        protected override float CalcDamageComposeHeat()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_MissileAmmoHeatDamageOccupancy_Base, null);
        }

        protected override float CalcDamageComposeKinetic()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_MissileAmmoKineticDamageOccupancy_Base, null);
        }

        protected override float CalcFireRangeMax()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_MissileMaxFireRange_Final, null);
        }

        protected override float CalcFireCtrlAccuracy()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_MissileFireCtrlAccuracy_Final, null);
        }

        protected override uint CalcWaveCD()
        {
            return (uint) CalcPropertiesById(PropertiesId.PropertiesId_MissileCD4NextWave_Final, null);
        }

        public override float CalcReloadAmmoCD()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_MissileAmmoReloadTime_Final, null);
        }

        public override float CalcLaunchEnergyCost()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_MissileLaunchCostEnergy_Final, null);
        }

        public override float CalcWaveGroupDamage()
        {
            var totalFireCount = GetTotalFireCount();
            // Uses the missile damage property without a target, so no replacement id or shield
            // multiplier applies; 4 shots of 50 damage give 200.
            var harm = CalcPropertiesById(PropertiesId.PropertiesId_MissileDamage_Final);
            return totalFireCount*harm;
        }

        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId,
            out float result)
        {
            result = 0.0f;
            // An empty slot group has no weapon config, so the lookup reports no property and
            // leaves result at 0.
            if (m_staticGroup.IsGroupEmpty())
            {
                return false;
            }

            var confInfo = m_staticGroup.GetConfInfo<ConfigDataWeaponInfo>();
            return
                WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4MissileWeapon(confInfo, propertiesId,
                    out result);
        }

        protected override bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result)
        {
            result = 0.0f;
            // Ammo properties come from the missile table, keyed by the static group's ammo id.
            var confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(m_staticGroup.GetAmmoConfId());
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4MissileAmmo(confInfo, propertiesId,
                out result);
        }
    }
}
