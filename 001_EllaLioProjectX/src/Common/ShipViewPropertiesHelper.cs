/*
 * Estimates a damage-per-second figure for a weapon group. Two entry points gather the weapon
 * category, weapon config id and ammo id, from either a static equip slot group or an in-space
 * group. CalcWeaponGroupDPS then routes to a formula per category. Each formula adds the
 * category's final damage property to the electric, heat and kinetic real damage. It multiplies
 * that sum by the unit count and wave count from weapon config and by a hit rate or laser
 * multiplier, divides by the group CD and scales by 1000. A zero divisor or a missing config entry
 * makes the result 0. Each method first forwards to its static DelegateBridge field when that
 * field is set.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public static class ShipViewPropertiesHelper
    {
        /// <summary>
        /// When any of these static fields is non-null, its method hands its arguments to the
        /// bridge and returns the bridge's value without running its own formula.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_CalcStaticWeaponGroupDPS;
        private static IL.DelegateBridge __Hotfix_CalcInSpaceWeaponGroupDPS;
        private static IL.DelegateBridge __Hotfix_CalcWeaponGroupDPS;
        private static IL.DelegateBridge __Hotfix_CalcRailgunPlasmaCannonDPS;
        private static IL.DelegateBridge __Hotfix_CalcDroneDPS;
        private static IL.DelegateBridge __Hotfix_CalcLaserDPS;
        private static IL.DelegateBridge __Hotfix_CalcMissileDPS;
        private static IL.DelegateBridge __Hotfix_GetWaveCountForOneShoot;
        private static IL.DelegateBridge __Hotfix_GetTotalUnitCountInWeaponGroup;
        private static IL.DelegateBridge __Hotfix_CalcDamageTotal;
        private static IL.DelegateBridge __Hotfix_CalcRealDamageElectric;
        private static IL.DelegateBridge __Hotfix_CalcRealDamageHeat;
        private static IL.DelegateBridge __Hotfix_CalcRealDamageKinetic;
        private static IL.DelegateBridge __Hotfix_CalcDroneFightTime;
        private static IL.DelegateBridge __Hotfix_CalcCD4DroneNextAttack;
        private static IL.DelegateBridge __Hotfix_CalcLaserDamageMultiSumDuringAttackTime;
        private static IL.DelegateBridge __Hotfix_CalcWeaponHitRateFinal;
        private static IL.DelegateBridge __Hotfix_CalcWeaponGroupCD;

        public static float CalcStaticWeaponGroupDPS(LBStaticWeaponEquipSlotGroup weaponGroup)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcStaticWeaponGroupDPS;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp3(weaponGroup);
            }
            // Groups that are not weapons report 0 before any property or config lookup.
            if (!weaponGroup.IsWeapon())
            {
                return 0;
            }
            // The as cast yields null when InSpaceGroup is some other type, and that value is
            // passed on unchanged as the group whose properties are read.
            LBFakeInspaceWeaponEquipGroup groupBase = weaponGroup.InSpaceGroup as LBFakeInspaceWeaponEquipGroup;
            WeaponCategory weaponCategory = weaponGroup.GetWeaponCategory();
            int itemConfId = weaponGroup.GetItemConfId();
            int ammoConfId = weaponGroup.GetAmmoConfId();
            return CalcWeaponGroupDPS(groupBase, weaponCategory, itemConfId, ammoConfId);
        }

        public static float CalcInSpaceWeaponGroupDPS(LBWeaponGroupBase weaponGroup)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcInSpaceWeaponGroupDPS;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp3(weaponGroup);
            }
            // Category and weapon config id come from the static equip group, but the ammo id
            // comes from the in-space group itself.
            WeaponCategory weaponCategory = weaponGroup.GetStaticWeaponEquipGroup().GetWeaponCategory();
            int itemConfId = weaponGroup.GetStaticWeaponEquipGroup().GetItemConfId();
            int ammoConfId = weaponGroup.GetAmmoConfId();
            return CalcWeaponGroupDPS(weaponGroup, weaponCategory, itemConfId, ammoConfId);
        }

        public static float CalcWeaponGroupDPS(
            LBWeaponEquipGroupBase weaponGroup,
            WeaponCategory category,
            int weaponConfId,
            int ammoId)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcWeaponGroupDPS;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp2846(weaponGroup, category, weaponConfId, ammoId);
            }
            // WeaponCategory_Max returns 0 here. Any category not listed in the switch also
            // returns 0 through default.
            if (category == WeaponCategory.WeaponCategory_Max)
            {
                return 0;
            }
            switch (category)
            {
                case WeaponCategory.WeaponCategory_Railgun:
                case WeaponCategory.WeaponCategory_Plasma:
                case WeaponCategory.WeaponCategory_Cannon:
                // NormalAttack shares the railgun, plasma and cannon formula, and only the
                // property ids chosen by category differ.
                case WeaponCategory.WeaponCategory_NormalAttack:
                    return CalcRailgunPlasmaCannonDPS(weaponGroup, category, weaponConfId);

                case WeaponCategory.WeaponCategory_Laser:
                    return CalcLaserDPS(weaponGroup, category, weaponConfId);

                case WeaponCategory.WeaponCategory_Drone:
                    return CalcDroneDPS(weaponGroup, category, weaponConfId, ammoId);

                case WeaponCategory.WeaponCategory_Missile:
                    return CalcMissileDPS(weaponGroup, category, weaponConfId);

                default:
                    return 0;
            }
        }

        private static float CalcRailgunPlasmaCannonDPS(
            LBWeaponEquipGroupBase weaponGroup,
            WeaponCategory category,
            int weaponConfId)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcRailgunPlasmaCannonDPS;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp2847(weaponGroup, category, weaponConfId);
            }
            // dps here holds the summed damage of one hit, not a rate. The rate appears only after
            // dividing by the group CD.
            float dps = CalcDamageTotal(weaponGroup, category)
                + CalcRealDamageElectric(weaponGroup)
                + CalcRealDamageHeat(weaponGroup)
                + CalcRealDamageKinetic(weaponGroup);
            int unitCount = GetTotalUnitCountInWeaponGroup(weaponConfId);
            int waveCount = GetWaveCountForOneShoot(weaponConfId);
            float hitRate = CalcWeaponHitRateFinal(weaponGroup, category);
            uint groupCd = CalcWeaponGroupCD(weaponGroup, category);

            // A zero CD returns 0 instead of dividing.
            if (groupCd == 0)
            {
                return 0;
            }
            // dps is a float, so the whole chain is float arithmetic with no integer truncation.
            // Example: damage 100, 2 units, 3 waves, hit rate 0.8, CD 2000 gives 480 / 2000 * 1000
            // = 240.
            return dps * unitCount * waveCount * hitRate / groupCd * 1000;
        }

        private static float CalcDroneDPS(
            LBWeaponEquipGroupBase weaponGroup,
            WeaponCategory category,
            int weaponConfId,
            int droneAmmoId)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcDroneDPS;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp2846(weaponGroup, category, weaponConfId, droneAmmoId);
            }
            float dps = CalcDamageTotal(weaponGroup, category)
                + CalcRealDamageElectric(weaponGroup)
                + CalcRealDamageHeat(weaponGroup)
                + CalcRealDamageKinetic(weaponGroup);
            int unitCount = GetTotalUnitCountInWeaponGroup(weaponConfId);
            float hitRate = CalcWeaponHitRateFinal(weaponGroup, category);
            int waveCount = GetWaveCountForOneShoot(weaponConfId);
            ushort droneFightTime = CalcDroneFightTime(weaponGroup);
            ushort cd4DroneNextAttack = CalcCD4DroneNextAttack(droneAmmoId);
            uint groupCd = CalcWeaponGroupCD(weaponGroup, category);
            // The divisor is the drone attack CD times the group CD. A missing drone config gives
            // an attack CD of 0, so this is 0 and the result is 0.
            uint recycleCd = cd4DroneNextAttack * groupCd;

            if (recycleCd == 0)
            {
                return 0;
            }
            // Drone life duration multiplies the damage. Example: damage 50, 1 unit, 1 wave, hit
            // 1, fight time 30, attack CD 2, group CD 1000 gives 1500 / 2000 * 1000 = 750.
            return dps * unitCount * waveCount * hitRate * droneFightTime / recycleCd * 1000;
        }

        private static float CalcLaserDPS(
            LBWeaponEquipGroupBase weaponGroup,
            WeaponCategory category,
            int weaponConfId)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcLaserDPS;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp2847(weaponGroup, category, weaponConfId);
            }
            float dps = CalcDamageTotal(weaponGroup, category)
                + CalcRealDamageElectric(weaponGroup)
                + CalcRealDamageHeat(weaponGroup)
                + CalcRealDamageKinetic(weaponGroup);
            int unitCount = GetTotalUnitCountInWeaponGroup(weaponConfId);
            // Lasers use the summed stage multiplier in place of a hit rate.
            // CalcWeaponHitRateFinal would return 1 for them anyway.
            float laserDamageMultiSumDuringAttackTime = CalcLaserDamageMultiSumDuringAttackTime(weaponConfId);
            uint groupCd = CalcWeaponGroupCD(weaponGroup, category);
            int waveCount = GetWaveCountForOneShoot(weaponConfId);
            uint denominator = groupCd;

            if (denominator == 0)
            {
                return 0;
            }
            // Example: damage 40, 1 unit, 1 wave, multiplier 7.5, CD 1000 gives 300 / 1000 * 1000
            // = 300.
            return dps * unitCount * waveCount * laserDamageMultiSumDuringAttackTime / denominator * 1000;
        }

        private static float CalcMissileDPS(
            LBWeaponEquipGroupBase weaponGroup,
            WeaponCategory category,
            int weaponConfId)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcMissileDPS;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp2847(weaponGroup, category, weaponConfId);
            }
            float dps = CalcDamageTotal(weaponGroup, category)
                + CalcRealDamageElectric(weaponGroup)
                + CalcRealDamageHeat(weaponGroup)
                + CalcRealDamageKinetic(weaponGroup);
            int unitCount = GetTotalUnitCountInWeaponGroup(weaponConfId);
            float hitRate = CalcWeaponHitRateFinal(weaponGroup, category);
            int waveCount = GetWaveCountForOneShoot(weaponConfId);
            uint groupCd = CalcWeaponGroupCD(weaponGroup, category);

            if (groupCd == 0)
            {
                return 0;
            }
            // The missile hit rate is always 1, so this reduces to damage times units times waves,
            // divided by CD, times 1000.
            return dps * unitCount * waveCount * hitRate / groupCd * 1000;
        }

        private static int GetWaveCountForOneShoot(int weaponConfId)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetWaveCountForOneShoot;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1716(weaponConfId);
            }
            ConfigDataWeaponInfo confWeapon = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(weaponConfId);
            // A missing weapon config gives 0 waves, which makes every formula's result 0.
            if (confWeapon == null)
            {
                return 0;
            }
            int waveCount = (int)confWeapon.WaveCountInWaveGroup;
            return waveCount;
        }

        private static int GetTotalUnitCountInWeaponGroup(int weaponConfId)
        {
            IL.DelegateBridge hotfix = __Hotfix_GetTotalUnitCountInWeaponGroup;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1716(weaponConfId);
            }
            ConfigDataWeaponInfo confWeapon = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(weaponConfId);
            if (confWeapon == null)
            {
                return 0;
            }
            // The total counts every unit on every turret. For example, 2 units on 3 turrets gives
            // 6.
            int totalUnitCount = (int)(confWeapon.UnitCount * confWeapon.TurretCount);
            return totalUnitCount;
        }

        private static float CalcDamageTotal(LBWeaponEquipGroupBase weaponGroup, WeaponCategory category)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcDamageTotal;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp2848(weaponGroup, category);
            }
            // Each category reads its own final damage property. An unlisted category adds 0 and
            // leaves only the real-damage terms.
            switch (category)
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_RailgunDamage_Final);

                case WeaponCategory.WeaponCategory_Plasma:
                    return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_PlasmaDamage_Final);

                case WeaponCategory.WeaponCategory_Cannon:
                    return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_CannonDamage_Final);

                case WeaponCategory.WeaponCategory_Laser:
                    return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_LaserDamage_Final);

                case WeaponCategory.WeaponCategory_Drone:
                    return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_DroneDamage_Final);

                case WeaponCategory.WeaponCategory_Missile:
                    return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_MissileDamage_Final);

                case WeaponCategory.WeaponCategory_NormalAttack:
                    return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackDamage_Final);

                default:
                    return 0;
            }
        }

        private static float CalcRealDamageElectric(LBWeaponEquipGroupBase weaponGroup)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcRealDamageElectric;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp3(weaponGroup);
            }
            // This real-damage term is added for every category, as are the heat and kinetic terms
            // below.
            return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_ElectricRealDamage_Final);
        }

        private static float CalcRealDamageHeat(LBWeaponEquipGroupBase weaponGroup)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcRealDamageHeat;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp3(weaponGroup);
            }
            return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_HeatRealDamage_Final);
        }

        private static float CalcRealDamageKinetic(LBWeaponEquipGroupBase weaponGroup)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcRealDamageKinetic;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp3(weaponGroup);
            }
            return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_KineticRealDamage_Final);
        }

        private static ushort CalcDroneFightTime(LBWeaponEquipGroupBase weaponGroup)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcDroneFightTime;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp103(weaponGroup);
            }
            // The float property is cast to ushort, which drops any fraction. For example, 30.9
            // becomes 30.
            return (ushort)weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_DroneLifeDuration_Final);
        }

        private static ushort CalcCD4DroneNextAttack(int ammoId)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcCD4DroneNextAttack;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp2849(ammoId);
            }
            // Looks up drone info by the ammo id, not the weapon config id.
            ConfigDataDroneInfo confDroneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(ammoId);
            if (confDroneInfo == null)
            {
                return 0;
            }
            return (ushort)confDroneInfo.AttackCD;
        }

        private static float CalcLaserDamageMultiSumDuringAttackTime(int weaponConfId)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcLaserDamageMultiSumDuringAttackTime;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp2468(weaponConfId);
            }
            ConfigDataWeaponInfo confWeapon = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(weaponConfId);
            if (confWeapon == null)
            {
                return 0;
            }
            // A missing weapon config gives 0, like the other config lookups in
            // this class. A null result only means a missing laser-damage entry and falls back to
            // a multiplier of 1.
            ConfigDataLaserDamageInfo confLaserDamage =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataLaserDamageInfo(confWeapon.LaserDamageInfoId);
            if (confLaserDamage == null)
            {
                return 1.0f;
            }
            // The first and last terms are each stage multiplier times its duration. The middle
            // stage uses the mean of the stage 1 and stage 3 multipliers over the stage 2 time.
            // All three are divided by 500. The * 1.0f makes each product a float before that
            // division, so fractions are kept. Example: multipliers 1 and 2, stage times 1000, 500
            // and 1000 give 2 + 1.5 + 4 = 7.5.
            return (confLaserDamage.LaserStep1DamageMulti * confLaserDamage.LaserStep1Time * 1.0f) / 500 +
                ((confLaserDamage.LaserStep1DamageMulti + confLaserDamage.LaserStep3DamageMulti) * confLaserDamage.LaserStep2Time * 1.0f) * 0.5f / 500 +
                 (confLaserDamage.LaserStep3DamageMulti * confLaserDamage.LaserStep3Time * 1.0f) / 500;
        }

        private static float CalcWeaponHitRateFinal(LBWeaponEquipGroupBase weaponGroup, WeaponCategory category)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcWeaponHitRateFinal;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp2848(weaponGroup, category);
            }
            switch (category)
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_RailgunHit_Final);

                case WeaponCategory.WeaponCategory_Plasma:
                    return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_PlasmaHit_Final);

                case WeaponCategory.WeaponCategory_Cannon:
                    return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_CannonHit_Final);

                case WeaponCategory.WeaponCategory_Laser:
                    // Lasers and missiles get a fixed hit rate of 1 with no property lookup. An
                    // unlisted category gets 0, which zeroes the result.
                    return 1.0f;

                case WeaponCategory.WeaponCategory_Drone:
                    return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_DroneHit_Final);

                case WeaponCategory.WeaponCategory_Missile:
                    return 1.0f;

                case WeaponCategory.WeaponCategory_NormalAttack:
                    return weaponGroup.CalcPropertiesById(PropertiesId.PropertiesId_NormalAttackHit_Final);

                default:
                    return 0;
            }
        }

        private static uint CalcWeaponGroupCD(LBWeaponEquipGroupBase weaponGroup, WeaponCategory category)
        {
            IL.DelegateBridge hotfix = __Hotfix_CalcWeaponGroupCD;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp2850(weaponGroup, category);
            }
            // The CD comes from the group's own CalcGroupCD, and the category argument is not used
            // here.
            return weaponGroup.CalcGroupCD();
        }
    }
}
