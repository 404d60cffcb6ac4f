/*
 * Abstract base for weapon-launch processes that holds one damage-info object and fills it from a
 * weapon's damage figures. SetDamage either splits the base and critical damage into heat, kinetic
 * and electric parts by their composition and stores the given real damage values, or records only
 * a percentage damage. In both cases it then sets the shared weapon, accuracy and velocity fields.
 * Subclasses report how many units they launch by overriding GetLaunchCount.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;

    [System.Serializable]
    public abstract class LBSpaceProcessWeaponLaunchBase : LBSpaceProcessWeaponEquipLaunchBase
    {
        /// <summary>
        /// 伤害信息
        /// </summary>
        protected LBBulletDamageInfo m_damageInfo;

        public LBSpaceProcessWeaponLaunchBase(uint startTime, uint instanceId, LBSpaceProcessType type, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, int groupIndex, ILBSpaceProcessWeaponLaunchSource processSource)
            : base(startTime, instanceId, type, srcTarget, destTarget, groupIndex, processSource)
        {
            // The damage object is created once; ClearProcess reuses it instead of replacing it.
            m_damageInfo = new LBBulletDamageInfo();
        }

        public void Initilize(uint startTime, uint instanceId, LBSpaceProcessType type, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, int groupIndex, ILBSpaceProcessWeaponLaunchSource processSource)
        {
            // Forwards to the base; the damage info is not reset here.
            base.Initilize(startTime, instanceId, type, srcTarget, destTarget, groupIndex, processSource);
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            // If the field is null it is created; otherwise the existing object is cleared in
            // place, so a reference already obtained from GetDamageInfo still points to the
            // current object.
            if (m_damageInfo == null)
            {
                m_damageInfo = new LBBulletDamageInfo();
            }
            else
            {
                m_damageInfo.Clear();
            }
        }

        public virtual int GetLaunchCount()
        {
            // The base reports zero launches; subclasses override this, and the missile
            // pre-calculation sizes its arrays from it.
            return 0;
        }

        public virtual void SetDamage(float totalDamage, float totalCriticalDamage, float damageComposeHeat, float damageComposeKinetic, float realDamageHeat, float realDamageKinetic, float realDamageElectric, float percentDamage, float weaponFireCtrlAccuracy, WeaponCategory weaponType, float chargeAndChannelBreakFactor, float weaponTransverseVelocity, float targetTransverseVelocity, float allDamageMulti)
        {
            // A percentage below float.Epsilon in magnitude counts as zero and selects the
            // elemental path; otherwise only the percentage is set, and the elemental and real
            // damage fields are left as they were.
            if(System.Math.Abs(percentDamage) < float.Epsilon)
            {
                m_damageInfo.BulletDamageHeatFinal = Formula.CalcElementalDamageFinal(totalDamage, damageComposeHeat);
                m_damageInfo.BulletDamageKineticFinal = Formula.CalcElementalDamageFinal(totalDamage, damageComposeKinetic);
                // The electric share is the remainder of the composition: heat 0.5 and kinetic 0.3
                // give 0.2, and a sum above 1 is clamped to a share of 0.
                m_damageInfo.BulletDamageElectricFinal = Formula.CalcElementalDamageFinal(totalDamage, System.Math.Max(0f, 1.0f - damageComposeHeat - damageComposeKinetic));
                m_damageInfo.BulletCriticalDamageHeatFinal = Formula.CalcElementalDamageFinal(totalCriticalDamage, damageComposeHeat);
                m_damageInfo.BulletCriticalDamageKineticFinal = Formula.CalcElementalDamageFinal(totalCriticalDamage, damageComposeKinetic);
                m_damageInfo.BulletCriticalDamageElectricFinal = Formula.CalcElementalDamageFinal(totalCriticalDamage, System.Math.Max(0f, 1.0f - damageComposeHeat - damageComposeKinetic));
            
                m_damageInfo.BulletRealDamageHeatFinal = realDamageHeat;
                m_damageInfo.BulletRealDamageKineticFinal = realDamageKinetic;
                m_damageInfo.BulletRealDamageElectricFinal = realDamageElectric;
            }
            else
            {
                m_damageInfo.BulletPercentageDamage = percentDamage;
            }
            
            // These fields are set on both branches.
            m_damageInfo.AttackerWeaponType = weaponType;
            m_damageInfo.AttackerWeaponTransverseVelocity = weaponTransverseVelocity;
            m_damageInfo.TargetTransverseVelocity = targetTransverseVelocity;
            m_damageInfo.WeaponFireCtrlAccuracy = weaponFireCtrlAccuracy;
            m_damageInfo.ChargeAndChannelBreakFactor = chargeAndChannelBreakFactor;
            m_damageInfo.AllDamageMulti = allDamageMulti;
        }

        public LBBulletDamageInfo GetDamageInfo()
        {
            // Returns the live object, not a copy.
            return m_damageInfo;
        }
    }
}
