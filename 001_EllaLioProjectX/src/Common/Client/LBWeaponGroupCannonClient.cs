namespace EllaLio.ProjectX.Common.Client
{
    using EllaLio.ConfigData;

    /// <summary>
    /// Cannon weapon group. Like the plasma group it reuses the railgun group's bullet-gun
    /// machinery (launch, bullet flight, ammo reload) and swaps in the cannon property ids and the
    /// general ammo config.
    /// </summary>
    public class LBWeaponGroupCannonClient : LBWeaponGroupRailgunClient
    {
        public LBWeaponGroupCannonClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup) : base(ownerShip, staticSlotGroup)
        {
        }

        /// <summary>
        /// Cannons have no transverse velocity property; the value comes straight from the weapon
        /// config, and an empty slot group has none.
        /// </summary>
        public override float GetWeaponTransverseVelocity()
        {
            if (m_staticGroup.IsGroupEmpty())
            {
                return 0f;
            }
            return m_staticGroup.GetConfInfo<ConfigDataWeaponInfo>().TransverseVelocity;
        }

        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            var baseProperty = CalcPropertiesById(PropertiesId.PropertiesId_CannonHit_Final, null);
            float transverseRatio = 1.0f;
            if (target != null)
            {
                transverseRatio = CalcTargetVolumnRatioFinal(PropertiesId.PropertiesId_CannonFireCtrlAccuracy_Final, GetWeaponTransverseVelocity(), target);
            }
            return Formula.CalcRailgunPlasmaCannonHitWithTarget(baseProperty, transverseRatio);
        }

        protected override float CalcCriticalRate(ILBSpaceTarget target)
        {
            return Formula.CalcCriticalFinalWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_CannonCritical_Final, null));
        }

        protected override float CalcDamageTotal(ILBSpaceTarget target)
        {
            // As for plasma, the damage id is replaced by its no-cache or frame-cache variant when
            // the ship's calculator asks for it, and the value is evaluated against the target.
            var damagePropId = m_ownerShip.GetLBPropertiesCalc().
                GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(
                    PropertiesId.PropertiesId_CannonDamage_Final);
            var damage = m_propertiesCalc.CalcPropertiesById((int)damagePropId, target);

            damage = CalcDamageIncludeTargetShieldRatioDmgMulti(target, damage);
            return damage;
        }

        protected override float CalcCriticalDamageTotal(ILBSpaceTarget target)
        {
            var damage = CalcDamageTotal(target);
            var ratio = Formula.CalcCriticalDamageRatioFinalWithTarget(
                CalcPropertiesById(PropertiesId.PropertiesId_CannonCriticalDamageRatio_Final, null));

            damage *= 1.0f + ratio;
            return damage;
        }

        protected override float CalcDamageComposeHeat()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_CannonAmmoHeatDamageOccupancy_Base, null);
        }

        protected override float CalcDamageComposeKinetic()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_CannonAmmoKineticDamageOccupancy_Base, null);
        }

        protected override float CalcFireRangeMax()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_CannonMaxFireRange_Final, null);
        }

        protected override float CalcFireCtrlAccuracy()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_CannonFireCtrlAccuracy_Final, null);
        }

        protected override uint CalcWaveCD()
        {
            return (uint) CalcPropertiesById(PropertiesId.PropertiesId_CannonCD4NextWave_Final, null);
        }

        public override float CalcReloadAmmoCD()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_CannonAmmoReloadTime_Final, null);
        }

        public override float CalcLaunchEnergyCost()
        {
            return CalcPropertiesById(PropertiesId.PropertiesId_CannonLaunchCostEnergy_Final, null);
        }

        /// <summary>
        /// Damage of one wave with no target: fire count times per-shot damage.
        /// </summary>
        public override float CalcWaveGroupDamage()
        {
            var totalFireCount = GetTotalFireCount();
            var harm = CalcPropertiesById(PropertiesId.PropertiesId_CannonDamage_Final);
            return totalFireCount * harm;
        }

        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId,
            out float result)
        {
            result = 0.0f;
            if (m_staticGroup.IsGroupEmpty())
            {
                return false;
            }

            var confInfo = m_staticGroup.GetConfInfo<ConfigDataWeaponInfo>();
            return
                WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4CannonWeapon(confInfo, propertiesId,
                    out result);
        }

        protected override bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result)
        {
            result = 0.0f;
            var confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(m_staticGroup.GetAmmoConfId());
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4CannonAmmo(confInfo,
                propertiesId,
                out result);
        }
    }
}
