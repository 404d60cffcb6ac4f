/*
 * Adapts the railgun weapon-group client to plasma weapons by pointing each calculation at plasma
 * property ids, with ammo read from the general ammo table. Hit rate mixes the missile and
 * normal-attack approaches: it uses a transverse-velocity ratio when there is a target. Damage
 * follows the missile path, evaluating a possibly replaced property id against the target before
 * the shield multiplier. Critical damage and wave group damage are both derived from the plasma
 * damage property.
 */
namespace EllaLio.ProjectX.Common.Client
{
    using EllaLio.ConfigData;

    public class LBWeaponGroupPlasmaClient : LBWeaponGroupRailgunClient
    {
        public LBWeaponGroupPlasmaClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup) : base(ownerShip, staticSlotGroup)
        {
        }

        public override float GetWeaponTransverseVelocity()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_PlasmaTransverseVelocity_Final, null);
        }

        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            var baseProperty = CalcPropertiesById(PropertiesId.PropertiesId_PlasmaHit_Final, null);
            float transverseRatio = 1.0f;
            // Without a target the ratio stays at 1, so only the base hit property feeds the
            // formula.
            if (target != null)
            {
                // The ratio depends on the plasma fire-control accuracy id, this group's
                // transverse velocity and the target.
                transverseRatio = CalcTargetVolumnRatioFinal(PropertiesId.PropertiesId_PlasmaFireCtrlAccuracy_Final, GetWeaponTransverseVelocity(), target);
            }
            return Formula.CalcRailgunPlasmaCannonHitWithTarget(baseProperty, transverseRatio);
        }

        protected override float CalcCriticalRate(ILBSpaceTarget target)
        {
            return Formula.CalcCriticalFinalWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_PlasmaCritical_Final, null));
        }

        protected override float CalcDamageTotal(ILBSpaceTarget target)
        {
            // The owner ship's properties calculator may replace the damage property id, and the
            // result is evaluated with the target before the shield multiplier is applied.
            var damagePropId = m_ownerShip.GetLBPropertiesCalc().
                GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(
                    PropertiesId.PropertiesId_PlasmaDamage_Final);
            var damage = m_propertiesCalc.CalcPropertiesById((int)damagePropId, target);

            damage = CalcDamageIncludeTargetShieldRatioDmgMulti(target, damage);
            return damage;
        }

        protected override float CalcCriticalDamageTotal(ILBSpaceTarget target)
        {
            var damage = CalcDamageTotal(target);
            var ratio = Formula.CalcCriticalDamageRatioFinalWithTarget(
                CalcPropertiesById(PropertiesId.PropertiesId_PlasmaCriticalDamageRatio_Final, null));

            // Critical damage is target-adjusted damage times one plus the ratio; 200 with ratio
            // 0.25 gives 250.
            damage *= 1.0f + ratio;
            return damage;
        }

        protected override float CalcDamageComposeHeat()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_PlasmaAmmoHeatDamageOccupancy_Base, null);
        }

        protected override float CalcDamageComposeKinetic()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_PlasmaAmmoKineticDamageOccupancy_Base, null);
        }

        protected override float CalcFireRangeMax()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_PlasmaMaxFireRange_Final, null);
        }

        protected override float CalcFireCtrlAccuracy()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_PlasmaFireCtrlAccuracy_Final, null);
        }

        protected override uint CalcWaveCD()
        {
            return (uint) CalcPropertiesById(PropertiesId.PropertiesId_PlasmaCD4NextWave_Final, null);
        }

        public override float CalcReloadAmmoCD()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_PlasmaAmmoReloadTime_Final, null);
        }

        public override float CalcLaunchEnergyCost()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_PlasmaLaunchCostEnergy_Final, null);
        }

        public override float CalcWaveGroupDamage()
        {
            var totalFireCount = GetTotalFireCount();
            var ammoConfId = GetAmmoConfId();
            // Group damage is fire count times the damage property read without a target, so it
            // skips the replacement id and shield multiplier; 3 shots of 40 give 120.
            var harm = CalcPropertiesById(PropertiesId.PropertiesId_PlasmaDamage_Final);
            return totalFireCount*harm;
        }

        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId,
            out float result)
        {
            result = 0.0f;
            // An empty slot group has no weapon config, so no property is reported and result
            // stays 0.
            if (m_staticGroup.IsGroupEmpty())
            {
                return false;
            }

            var confInfo = m_staticGroup.GetConfInfo<ConfigDataWeaponInfo>();
            return
                WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4PlasmaWeapon(confInfo, propertiesId,
                    out result);
        }

        protected override bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result)
        {
            result = 0.0f;
            // Plasma ammo comes from the general ammo table, not the missile table, keyed by the
            // static group's ammo id.
            var confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(m_staticGroup.GetAmmoConfId());
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4PlasmaAmmo(confInfo,
                propertiesId,
                out result);
        }
    }
}
