/*
 * Models one bullet in flight as a timed space process: it keeps the damage, hit and critical
 * outcome fixed at launch and hands them to the destination target once the flight time has
 * passed. Set-up goes through a constructor or Initilize, then SetBulletFlyTime, which turns the
 * flight time into an absolute hit time, and SetBulletDamage, which fills the damage record the
 * process owns. Tick is polled with the current time. On or after the hit time it calls
 * OnHitByBullet on the destination, unless the bullet was marked destroyed, and then ends the
 * process. ClearProcess resets all of this state so the object can be initialised again.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessBulletFly : LBSpaceProcess
    {
        protected int m_index;
        protected ushort m_bulletFlyTime;
        protected uint m_onHitTimeAbs;
        /// <summary>
        /// Bit flags: 0x01 is hit, 0x02 is critical and 0x04 is destroyed; each setter changes only
        /// its own bit.
        /// </summary>
        protected byte Flag;

        /// <summary>
        /// Owned by this process and never replaced: SetBulletDamage writes into it, and Tick
        /// passes this same object to the target.
        /// </summary>
        protected readonly LBBulletDamageInfo m_damageInfo;

        protected WeaponCategory m_sourceWeaponCategory;

        protected ShipEquipSlotType m_slotType;
        protected int m_slotIndex;

        public LBSpaceProcessBulletFly()
            : base(0, 0, LBSpaceProcessType.BulletFly, null, null, null)
        {
            m_damageInfo = new LBBulletDamageInfo();
        }

        public LBSpaceProcessBulletFly(
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            int index,
            ILBSpaceProcessSource processSource,
            ShipEquipSlotType slotType,
            int slotIndex)
            : base(
                  startTime,
                  instanceId,
                  LBSpaceProcessType.BulletFly,
                  srcTarget,
                  destTarget,
                  processSource)
        {
            m_damageInfo = new LBBulletDamageInfo();
            m_index = index;
            m_slotType = slotType;
            m_slotIndex = slotIndex;
        }

        public void Initilize(
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            int index,
            ILBSpaceProcessSource processSource,
            ShipEquipSlotType slotType,
            int slotIndex)
        {
            base.Initilize(
                startTime,
                instanceId,
                LBSpaceProcessType.BulletFly,
                srcTarget,
                destTarget,
                processSource);

            m_index = index;
            m_slotType = slotType;
            m_slotIndex = slotIndex;
        }

        public int GetIndex()
        {
            return m_index;
        }

        /// <summary>
        /// Null damage clears the stored record. Otherwise the values are either copied field by
        /// field or produced by the calculation, which gets the given info as source and this
        /// process's record as destination. The hit and critical bits are set afterwards, whichever
        /// branch ran.
        /// </summary>
        public void SetBulletDamage(
            bool isHit,
            bool isCritical,
            LBBulletDamageInfo damageInfo,
            DamageInfoCalculation calculation = null)
        {
            if (damageInfo == null)
            {
                m_damageInfo.Clear();
            }
            else if (calculation == null)
            {
                damageInfo.SetValueTo(m_damageInfo);
            }
            else
            {
                calculation(damageInfo, m_damageInfo);
            }

            SetHit(isHit);
            SetCritical(isCritical);
        }

        /// <summary>
        /// m_startTime must already be set by a constructor or Initilize. Example: start 1000 and
        /// fly time 250 give a hit time of 1250. If this is never called, the hit time stays 0 and
        /// the first Tick delivers the hit.
        /// </summary>
        public void SetBulletFlyTime(ushort bulletFlyTime)
        {
            m_bulletFlyTime = bulletFlyTime;
            m_onHitTimeAbs = m_startTime + bulletFlyTime;
        }

        public ushort GetBulletFlyTime()
        {
            return m_bulletFlyTime;
        }

        public void SetHit(bool isHit)
        {
            if (isHit)
                Flag = (byte)(Flag | 0x01);
            else
                Flag = (byte)(Flag & ~0x01);
        }

        public bool GetHit()
        {
            return ((this.Flag & 0x01) != 0);
        }

        public void SetCritical(bool isCritical)
        {
            if (isCritical)
                Flag = (byte)(Flag | 0x02);
            else
                Flag = (byte)(Flag & ~0x02);
        }

        public bool GetCritical()
        {
            return ((this.Flag & 0x02) != 0);
        }

        public void SetDestoryed(bool isDestroyed)
        {
            if (isDestroyed)
                Flag = (byte)(Flag | 0x04);
            else
                Flag = (byte)(Flag & ~0x04);
        }

        public bool GetDestroyed()
        {
            return ((this.Flag & 0x04) != 0);
        }

        public void SetSourceWeaponCategory(WeaponCategory category)
        {
            m_sourceWeaponCategory = category;
        }

        public WeaponCategory GetSourceWeaponCategory()
        {
            return m_sourceWeaponCategory;
        }

        public bool IsLaunchBySuperWeapon()
        {
            return m_slotType == ShipEquipSlotType.ShipEquipSlotType_Super;
        }

        public override void Tick(uint currTime)
        {
            // The process ends on this tick even when nothing is delivered, that is when there is
            // no destination or the bullet was marked destroyed.
            if (m_onHitTimeAbs <= currTime)
            {
                ILBSpaceTarget destTarget = m_destTarget;
                if (destTarget != null && !GetDestroyed())
                {
                    destTarget.OnHitByBullet(m_srcTarget, m_slotType, m_slotIndex, GetHit(), GetCritical(), m_damageInfo, this);

                }

                this.OnProcessEnd();
            }
        }

        /// <summary>
        /// After the base reset, puts every bullet-specific field back to zero or a fixed default
        /// and clears the damage record in place rather than replacing it.
        /// </summary>
        public override void ClearProcess()
        {
            base.ClearProcess();
            m_index = 0;
            m_bulletFlyTime = 0;
            m_onHitTimeAbs = 0;
            Flag = 0;
            m_damageInfo.Clear();
            m_sourceWeaponCategory = WeaponCategory.SmallWeapon;
            m_slotType = ShipEquipSlotType.ShipEquipSlotType_ShipWeapon;
            m_slotIndex = 0;
        }

        public delegate void DamageInfoCalculation(LBBulletDamageInfo srcInfo, LBBulletDamageInfo destInfo);
    }
}
