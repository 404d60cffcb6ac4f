/*
 * Adapts the railgun weapon-group client to normal attacks by pointing each calculation at
 * normal-attack property ids, with ammo read from the general ammo table. Hit rate combines the
 * base hit property with a ratio built from fire-control accuracy, transverse velocity and the
 * target. Damage is the final damage property scaled by the target shield multiplier, and critical
 * damage scales that again. Wave group damage is inherited unchanged.
 */
namespace EllaLio.ProjectX.Common.Client
{
    using EllaLio.ConfigData;

    public class LBWeaponGroupNormalAttackClient : LBWeaponGroupRailgunClient
    {
        public LBWeaponGroupNormalAttackClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup) : base(ownerShip, staticSlotGroup)
        {
        }

        public override float GetWeaponTransverseVelocity()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackTransverseVelocity_Final, null);
        }

        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            var baseProperty = CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackHit_Final, null);
            float transverseRatio = 1.0f;
            // With no target the ratio stays at 1, so the hit rate comes from the base hit
            // property alone.
            if (target != null)
            {
                // The ratio depends on the fire-control accuracy property id, this group's
                // transverse velocity and the target.
                transverseRatio = CalcTargetVolumnRatioFinal(PropertiesId.PropertiesId_NormalAttackFireCtrlAccuracy_Final, GetWeaponTransverseVelocity(), target);
            }

            return Formula.CalcRailgunPlasmaCannonHitWithTarget(baseProperty, transverseRatio);
        }

        protected override float CalcCriticalRate(ILBSpaceTarget target)
        {
            return Formula.CalcCriticalFinalWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackCritical_Final, null));
        }

        protected override float CalcDamageTotal(ILBSpaceTarget target)
        {
            // No replacement property id is looked up and the damage property is read without the
            // target; the target only affects the shield multiplier.
            var damage = CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackDamage_Final, null);
            damage = CalcDamageIncludeTargetShieldRatioDmgMulti(target, damage);
            return damage;
        }

        protected override float CalcCriticalDamageTotal(ILBSpaceTarget target)
        {
            var damage = CalcDamageTotal(target);
            var ratio = Formula.CalcCriticalDamageRatioFinalWithTarget(
                CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackCriticalDamageRatio_Final, null));
            // Damage 100 with a critical ratio of 0.5 becomes 100 × 1.5 = 150.
            damage *= 1.0f + ratio;
            return damage;
        }

        protected override float CalcDamageComposeHeat()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackAmmoHeatDamageOccupancy_Base, null);
        }

        protected override float CalcDamageComposeKinetic()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackAmmoKineticDamageOccupancy_Base, null);
        }

        protected override float CalcFireRangeMax()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackMaxFireRange_Final, null);
        }

        protected override float CalcFireCtrlAccuracy()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackFireCtrlAccuracy_Final, null);
        }

        protected override uint CalcWaveCD()
        {
            return (uint) CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackCD4NextWave_Final, null);
        }

        public override float CalcReloadAmmoCD()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackAmmoReloadTime_Final, null);
        }

        public override float CalcLaunchEnergyCost()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackLaunchCostEnergy_Final, null);
        }

        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId,
            out float result)
        {
            result = 0.0f;
            // An empty slot group has no weapon config to read, so the lookup fails with result 0.
            if (m_staticGroup.IsGroupEmpty())
            {
                return false;
            }

            var confInfo = m_staticGroup.GetConfInfo<ConfigDataWeaponInfo>();
            return
                WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4NormalAttackWeapon(confInfo,
                    propertiesId, out result);
        }

        protected override bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result)
        {
            result = 0.0f;
            // Normal-attack ammo is read from the general ammo table, keyed by the static group's
            // ammo id.
            var confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(m_staticGroup.GetAmmoConfId());
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4NormalAttackAmmo(confInfo,
                propertiesId, out result);
        }
    }
}
