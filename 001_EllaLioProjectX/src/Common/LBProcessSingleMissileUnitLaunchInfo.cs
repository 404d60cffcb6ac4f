/*
 * Holds the launch data for one missile tube: its flight time, the target it is sent at, and a
 * damage record built by SetDamage. A launch process can fill these for each unit, as
 * LBSpaceProcessSuperMissileLaunch does with SetDestTarget when it spreads targets across its unit
 * list. GetDamageInfo returns null before the first SetDamage call. After that it returns the same
 * instance every time, because SetDamage reuses it.
 */
using System;
using System.Linq;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 每管导弹的信息
    /// </summary>
    public class LBProcessSingleMissileUnitLaunchInfo : LBProcessSingleUnitLaunchInfo
    {
        protected UInt16 m_missileFlyTime;
        protected ILBSpaceTarget m_destTarget;
        /// <summary>
        /// Created on the first SetDamage call, then cleared and refilled in place on later calls.
        /// Any reference taken earlier from GetDamageInfo therefore sees the new values.
        /// </summary>
        protected LBBulletDamageInfo m_damageInfo;

        public LBProcessSingleMissileUnitLaunchInfo()
        {

        }

        public void SetBulletFlyTime(UInt16 flyTime)
        {
            m_missileFlyTime = flyTime;
            return;
        }

        public void SetDestTarget(ILBSpaceTarget target)
        {
            m_destTarget = target;
            return;
        }

        public UInt16 GetBulletFlyTime()
        {
            return m_missileFlyTime;
        }

        public ILBSpaceTarget GetDestTarget()
        {
            return m_destTarget;
        }

        public virtual void SetDamage(
            float totalDamage, float totalCriticalDamage,
            float damageComposeHeat, float damageComposeKinetic,
            float realDamageHeat, float realDamageKinetic, float realDamageElectric,
            float percentageDamage,
            float weaponFireCtrlAccuracy, WeaponCategory weaponType,
            float chargeAndChannelBreakFactor,
            float weaponTransverseVelocity, float targetTransverseVelocity,
            float allDamageMulti)
        {
            if (m_damageInfo == null)
            {
                m_damageInfo = new LBBulletDamageInfo();
            }
            else
            {
                m_damageInfo.Clear();
            }

            // float.Epsilon is the smallest positive float, so this branch runs only when
            // percentageDamage is exactly zero. Any other value, however small, takes the
            // percentage path and leaves the elemental fields as the cleared or new object holds
            // them.
            if (Math.Abs(percentageDamage) < float.Epsilon)
            {
                m_damageInfo.BulletDamageHeatFinal = Formula.CalcElementalDamageFinal(totalDamage, damageComposeHeat);
                m_damageInfo.BulletDamageKineticFinal = Formula.CalcElementalDamageFinal(totalDamage, damageComposeKinetic);
                // The electric share is whatever heat and kinetic leave, floored at zero. Heat 0.3
                // and kinetic 0.5 give 0.2, while heat 0.6 and kinetic 0.7 give 0 rather than
                // -0.3.
                m_damageInfo.BulletDamageElectricFinal = Formula.CalcElementalDamageFinal(totalDamage, Math.Max(0, 1.0f - damageComposeHeat - damageComposeKinetic));
                m_damageInfo.BulletCriticalDamageHeatFinal = Formula.CalcElementalDamageFinal(totalCriticalDamage, damageComposeHeat);
                m_damageInfo.BulletCriticalDamageKineticFinal = Formula.CalcElementalDamageFinal(totalCriticalDamage, damageComposeKinetic);
                m_damageInfo.BulletCriticalDamageElectricFinal = Formula.CalcElementalDamageFinal(totalCriticalDamage, Math.Max(0, 1.0f - damageComposeHeat - damageComposeKinetic));
                m_damageInfo.BulletRealDamageHeatFinal = realDamageHeat;
                m_damageInfo.BulletRealDamageKineticFinal = realDamageKinetic;
                m_damageInfo.BulletRealDamageElectricFinal = realDamageElectric;
            }
            else
            {
                m_damageInfo.BulletPercentageDamage = percentageDamage;
            }

            // These attacker, velocity, accuracy and multiplier fields are written in both
            // branches, so percentage damage carries them too.
            m_damageInfo.AttackerWeaponType = weaponType;
            m_damageInfo.AttackerWeaponTransverseVelocity = weaponTransverseVelocity;
            m_damageInfo.TargetTransverseVelocity = targetTransverseVelocity;
            m_damageInfo.WeaponFireCtrlAccuracy = weaponFireCtrlAccuracy;
            m_damageInfo.ChargeAndChannelBreakFactor = chargeAndChannelBreakFactor;
            m_damageInfo.AllDamageMulti = allDamageMulti;
        }

        public LBBulletDamageInfo GetDamageInfo()
        {
            return m_damageInfo;
        }
    }
}
