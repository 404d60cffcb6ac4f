/*
 * Holds the damage one bullet deals, split into heat, kinetic and electric amounts for normal,
 * critical and real damage, plus a percentage damage value and attacker context: weapon type, both
 * transverse velocities, fire-control accuracy, a break factor and a damage multiplier. Values are
 * copied in from another instance with SetValueTo, zeroed with Clear, and read back either as one
 * sum through GetTotalDamge or as a yes/no through HasDamage. All fields are public, so any holder
 * can also write them directly.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBBulletDamageInfo
    {
        /// <summary>
        /// The nine typed damage values, three types for each of normal, critical and real damage,
        /// are the only fields GetTotalDamge adds up.
        /// </summary>
        public float BulletDamageHeatFinal;
        public float BulletDamageKineticFinal;
        public float BulletDamageElectricFinal;
        public float BulletCriticalDamageHeatFinal;
        public float BulletCriticalDamageKineticFinal;
        public float BulletCriticalDamageElectricFinal;
        public float BulletRealDamageHeatFinal;
        public float BulletRealDamageKineticFinal;
        public float BulletRealDamageElectricFinal;
        public float BulletPercentageDamage;
        public WeaponCategory AttackerWeaponType;
        public float AttackerWeaponTransverseVelocity;
        public float TargetTransverseVelocity;
        public float WeaponFireCtrlAccuracy;
        public float ChargeAndChannelBreakFactor;
        public float AllDamageMulti;

        public LBBulletDamageInfo()
        {
        }

        /// <summary>
        /// Zeroes every float field; AttackerWeaponType is not touched here, so it keeps the value
        /// it last held.
        /// </summary>
        public void Clear()
        {
            BulletDamageHeatFinal = 0;
            BulletDamageKineticFinal = 0;
            BulletDamageElectricFinal = 0;
            BulletCriticalDamageHeatFinal = 0;
            BulletCriticalDamageKineticFinal = 0;
            BulletCriticalDamageElectricFinal = 0;
            BulletRealDamageHeatFinal = 0;
            BulletRealDamageKineticFinal = 0;
            BulletRealDamageElectricFinal = 0;
            BulletPercentageDamage = 0;
            AttackerWeaponTransverseVelocity = 0;
            TargetTransverseVelocity = 0;
            WeaponFireCtrlAccuracy = 0;
            ChargeAndChannelBreakFactor = 0;
            AllDamageMulti = 0;
        }

        /// <summary>
        /// Copies from this instance into the argument, not the other way round. The argument must
        /// be non-null and stays the same object, so one holder can receive many copies.
        /// </summary>
        public void SetValueTo(LBBulletDamageInfo damageInfo)
        {
            damageInfo.BulletDamageHeatFinal = this.BulletDamageHeatFinal;
            damageInfo.BulletDamageKineticFinal = this.BulletDamageKineticFinal;
            damageInfo.BulletDamageElectricFinal = this.BulletDamageElectricFinal;
            damageInfo.BulletCriticalDamageHeatFinal = this.BulletCriticalDamageHeatFinal;
            damageInfo.BulletCriticalDamageKineticFinal = this.BulletCriticalDamageKineticFinal;
            damageInfo.BulletCriticalDamageElectricFinal = this.BulletCriticalDamageElectricFinal;
            damageInfo.BulletRealDamageHeatFinal = this.BulletRealDamageHeatFinal;
            damageInfo.BulletRealDamageKineticFinal = this.BulletRealDamageKineticFinal;
            damageInfo.BulletRealDamageElectricFinal = this.BulletRealDamageElectricFinal;
            damageInfo.BulletPercentageDamage = this.BulletPercentageDamage;
            damageInfo.AttackerWeaponTransverseVelocity = this.AttackerWeaponTransverseVelocity;
            damageInfo.TargetTransverseVelocity = this.TargetTransverseVelocity;
            damageInfo.WeaponFireCtrlAccuracy = this.WeaponFireCtrlAccuracy;
            damageInfo.ChargeAndChannelBreakFactor = this.ChargeAndChannelBreakFactor;
            damageInfo.AllDamageMulti = this.AllDamageMulti;
            damageInfo.AttackerWeaponType = this.AttackerWeaponType;
        }

        /// <summary>
        /// A plain sum of the nine typed fields; percentage damage and the velocity, accuracy and
        /// multiplier fields are not part of it. Example: heat 10, kinetic 5, critical heat 3 and
        /// the rest 0 give 18.
        /// </summary>
        public float GetTotalDamge()
        {
            return BulletDamageHeatFinal + BulletDamageKineticFinal + BulletDamageElectricFinal 
                + BulletCriticalDamageHeatFinal + BulletCriticalDamageKineticFinal + BulletCriticalDamageElectricFinal
                + BulletRealDamageHeatFinal + BulletRealDamageKineticFinal + this.BulletRealDamageElectricFinal;
        }

        /// <summary>
        /// True when the typed sum or the percentage damage is non-zero, so a bullet carrying only
        /// percentage damage still counts as having damage.
        /// </summary>
        public bool HasDamage()
        {
            return GetTotalDamge() != 0 || this.BulletPercentageDamage != 0;
        }
    }
}
