/*
 * Base for equipment launches that carry bullet damage. Each instance owns one LBBulletDamageInfo
 * made in the constructor. SetDamage fills it from values the caller has already worked out, and
 * GetDamageInfo hands out that same object. A nonzero percentage damage takes a separate path that
 * stores only the percentage. The weapon, velocity, accuracy, break-factor and multiplier fields
 * are written on both paths.
 */
using System;
using System.Linq;
using EllaLio.ConfigData;
using UnityEngine;

namespace EllaLio.ProjectX.Common
{
    #region LBSpaceProcessEquipLaunchBase
    public abstract class LBSpaceProcessEquipLaunchWithDamageBase : LBSpaceProcessEquipLaunchBase
    {
        protected LBBulletDamageInfo m_damageInfo;
        protected LBSpaceProcessEquipLaunchWithDamageBase(uint startTime, uint instanceId, LBSpaceProcessType processType,
            ILBSpaceTarget srcTarget = null, ILBSpaceTarget destTarget = null, ShipEquipSlotType slotType = ShipEquipSlotType.ShipEquipSlotType_LowEnergyWeapon,int groupIndex = 0, EquipType equipType = EquipType.EquipType_Max, ILBSpaceProcessEquipLaunchSource processSource = null)
            : base(startTime, instanceId, processType, srcTarget, destTarget,slotType,groupIndex, equipType, processSource)
        {
            m_damageInfo = new LBBulletDamageInfo();
        }

        public virtual void SetDamage(float totalDamage, float totalCriticalDamage, float damageComposeHeat,
            float damageComposeKinetic, float realDamageHeat, float realDamageKinetic, float realDamageElectric,
            float percentDamage, float weaponFireCtrlAccuracy, WeaponCategory weaponType,
            float chargeAndChannelBreakFactor, float weaponTransverseVelocity, float targetTransverseVelocity,float allDamageMulti)
        {
            // Percentage damage counts as zero when its absolute value is below float.Epsilon, and
            // only then is the flat damage split by element.
            if (System.Math.Abs(percentDamage)<float.Epsilon)
            {
                m_damageInfo.BulletDamageHeatFinal = Formula.CalcElementalDamageFinal(totalDamage, damageComposeHeat);
                m_damageInfo.BulletDamageKineticFinal = Formula.CalcElementalDamageFinal(totalDamage,
                    damageComposeKinetic);
                // The electric share is what the heat and kinetic shares leave of 1, floored at 0.
                // For example, heat 0.5 and kinetic 0.3 pass 0.2, while heat 0.7 and kinetic 0.5
                // pass 0 rather than -0.2.
                m_damageInfo.BulletDamageElectricFinal = Formula.CalcElementalDamageFinal(totalDamage,
                    Math.Max(0,
                        1 - damageComposeHeat - damageComposeKinetic));

                // Critical totals are split with the same three shares as the normal totals.
                m_damageInfo.BulletCriticalDamageHeatFinal = Formula.CalcElementalDamageFinal(totalCriticalDamage,
                    damageComposeHeat);
                m_damageInfo.BulletCriticalDamageKineticFinal = Formula.CalcElementalDamageFinal(totalCriticalDamage,
                    damageComposeKinetic);
                m_damageInfo.BulletCriticalDamageElectricFinal = Formula.CalcElementalDamageFinal(totalCriticalDamage,
                    Math.Max(0,
                        1 - damageComposeHeat - damageComposeKinetic));
                
                // The three real damage values are copied as given and are not passed through the
                // element split.
                m_damageInfo.BulletRealDamageHeatFinal = realDamageHeat;
                m_damageInfo.BulletRealDamageKineticFinal = realDamageKinetic;
                m_damageInfo.BulletRealDamageElectricFinal = realDamageElectric;
            }
            else
            {
                // On this path the element and real damage fields are not written, so values from
                // an earlier SetDamage call on the same object remain.
                m_damageInfo.BulletPercentageDamage = percentDamage;
            }
            
            //weapon info
            m_damageInfo.AttackerWeaponType = weaponType;
            m_damageInfo.AttackerWeaponTransverseVelocity = weaponTransverseVelocity;
            m_damageInfo.TargetTransverseVelocity = targetTransverseVelocity;
            m_damageInfo.WeaponFireCtrlAccuracy = weaponFireCtrlAccuracy;
            //other
            m_damageInfo.ChargeAndChannelBreakFactor = chargeAndChannelBreakFactor;
            m_damageInfo.AllDamageMulti = allDamageMulti;
            
        }

        /// <summary>
        /// Returns the held object, not a copy, so changes made by the receiver alter this
        /// process's damage data.
        /// </summary>
        public LBBulletDamageInfo GetDamageInfo()
        {
            return m_damageInfo;
        }
    }
    #endregion
}
