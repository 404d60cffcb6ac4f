/*
 * Models one super-railgun bullet in flight. Setting the flight time fixes the absolute hit time,
 * and Tick waits until that time, then hits the main target and every extra target before ending
 * the process. The main target gets its own damage record and a critical flag. Extra targets take
 * their records from a parallel list and are always hit as non-critical. ClearProcess resets all
 * fields and empties the lists in place so the object can be reinitialized.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessSuperRailgunBulletFly : LBSpaceProcess
    {
        /// <summary>
        /// Caller-supplied index of this bullet, set to -1 by ClearProcess.
        /// </summary>
        protected int m_index;
        protected UInt16 m_bulletFlyTime;
        /// <summary>
        /// Absolute time at which Tick delivers the hit. It stays 0 until SetBulletFlyTime runs, so
        /// a Tick before that fires at once.
        /// </summary>
        protected UInt32 m_onHitTimeAbs;
        protected bool m_isCritical;
        protected LBBulletDamageInfo m_damageInfoForMainTarget;
        protected List<ILBSpaceTarget> m_allExtraTargetList;
        protected List<LBBulletDamageInfo> m_damageInfoListForExtraTarget;

        public LBSpaceProcessSuperRailgunBulletFly(
            uint startTime, uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget, int index,
            ILBSpaceProcessSource processSource = null)
            : base(startTime, instanceId, LBSpaceProcessType.SuperRailgunBulletFly, srcTarget, destTarget, processSource)
        {
            m_allExtraTargetList = new List<ILBSpaceTarget>();
            m_damageInfoListForExtraTarget = new List<LBBulletDamageInfo>();
            m_index = index;
        }

        public LBSpaceProcessSuperRailgunBulletFly()
            : base(0, 0, LBSpaceProcessType.SuperRailgunBulletFly)
        {
            m_allExtraTargetList = new List<ILBSpaceTarget>();
            m_damageInfoListForExtraTarget = new List<LBBulletDamageInfo>();
        }

        public void Initilize(
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            int index,
            ILBSpaceProcessSource processSource = null)
        {
            this.Initilize(
                startTime,
                instanceId,
                LBSpaceProcessType.SuperRailgunBulletFly,
                srcTarget,
                destTarget,
                processSource);
            m_index = index;
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            m_index = -1;
            m_bulletFlyTime = 0;
            m_onHitTimeAbs = 0;
            m_isCritical = false;
            m_damageInfoForMainTarget = null;
            m_allExtraTargetList.Clear();
            // The extra-target damage list can be null here if SetBulletDamageForExtraTargets was
            // given null, so it is recreated instead of cleared.
            if (m_damageInfoListForExtraTarget != null)
            {
                m_damageInfoListForExtraTarget.Clear();
            }
            else
            {
                m_damageInfoListForExtraTarget = new List<LBBulletDamageInfo>();
            }
        }

        public void SetExtraBulletHitTarget(List<ILBSpaceTarget> targetList)
        {
            // Appends rather than replaces, so repeated calls before ClearProcess add up.
            m_allExtraTargetList.AddRange(targetList);
        }

        public int GetTargetCount()
        {
            return m_allExtraTargetList.Count;
        }

        public int GetIndex()
        {
            return m_index;
        }

        public void SetBulletDamageForMainTarget(bool isCritical, LBBulletDamageInfo damageInfo)
        {
            m_damageInfoForMainTarget = damageInfo;
            SetCritical(isCritical);
            return;
        }

        public void SetBulletDamageForExtraTargets(List<LBBulletDamageInfo> damageInfoList)
        {
            m_damageInfoListForExtraTarget = damageInfoList;
            return;
        }

        public void SetBulletFlyTime(UInt16 bulletFlyTime)
        {
            m_bulletFlyTime = bulletFlyTime;
            // Reads the start time as it stands, so call this after the start time is set. Start
            // 1000 and flight 250 give a hit at 1250: Tick at 1249 does nothing, while Tick at
            // 1250 hits.
            m_onHitTimeAbs = m_startTime + m_bulletFlyTime;
        }

        public UInt16 GetBulletFlyTime()
        {
            return m_bulletFlyTime;
        }

        public void SetCritical(bool isCritical)
        {
            m_isCritical = isCritical;
        }

        public bool GetCritical()
        {
            return m_isCritical;
        }

        public override void Tick(uint currTime)
        {
            // The <= test means a Tick that jumps past the hit time still fires.
            if (m_onHitTimeAbs <= currTime)
            {
                if (m_destTarget != null)
                {
                    m_destTarget.OnHitByBullet(
                        m_srcTarget,
                        ShipEquipSlotType.ShipEquipSlotType_Super,
                        0,
                        true,
                        GetCritical(),
                        m_damageInfoForMainTarget,
                        this);
                }

                for (int i = 0; i < m_allExtraTargetList.Count; ++i)
                {
                    var target = m_allExtraTargetList[i];
                    if (target != null)
                    {
                        LBBulletDamageInfo damageInfo = null;
                        // When the damage list is non-empty, it is read at the same index as the
                        // target, so it must hold at least as many entries as
                        // m_allExtraTargetList. When it is null or empty, each extra target is hit
                        // with a null record.
                        if (m_damageInfoListForExtraTarget != null && m_damageInfoListForExtraTarget.Count > 0)
                        {
                            damageInfo = m_damageInfoListForExtraTarget[i];
                        }
                        target.OnHitByBullet(
                            m_srcTarget,
                            ShipEquipSlotType.ShipEquipSlotType_Super,
                            0,
                            true,
                            false,
                            damageInfo,
                            this);
                    }
                }
                OnProcessEnd();
            }
        }
    }
}
