/*
 * Drives a weapon launch in which units first start charging and then fire, each at a scheduled
 * time. Callers fill the charge list with times relative to the start and the launch list with
 * per-unit infos. Tick then walks both lists with cursors that only move forward, reporting each
 * due charge and fire to the weapon launch source, and it expects both lists in time order. The
 * process ends once both cursors have passed their lists, and ClearProcess resets lists, cursors
 * and times for reuse.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessSuperWeaponLaunchBase: LBSpaceProcessWeaponLaunchBase
    {
        protected ushort m_bulletFlyTime;
        protected ushort m_chargeTime;
        /// <summary>
        /// Each entry's Index is the unit number passed to OnProcessUnitFire, and after sorting it
        /// need not match the entry's list position.
        /// </summary>
        protected List<LBProcessSingleUnitLaunchInfo> m_unitLaunchList;
        protected List<uint> m_unitChargeTimeList;
        /// <summary>
        /// Latest LaunchTimeAbs added so far, kept up to date by AddUnitLaunchInfo.
        /// </summary>
        protected uint m_endTime;
        /// <summary>
        /// Cursors into the launch and charge lists; Tick never moves them back.
        /// </summary>
        protected int m_bulletListLoopIndex;
        protected int m_unitChargeListLoopIndex;

        public LBSpaceProcessSuperWeaponLaunchBase(
            uint startTime,
            uint instanceId,
            LBSpaceProcessType type,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            ILBSpaceProcessWeaponLaunchSource processSource) :
            base(
                startTime,
                instanceId,
                type,
                srcTarget,
                destTarget,
                0,
                processSource)
        {
            m_unitLaunchList = new List<LBProcessSingleUnitLaunchInfo>();
            m_unitChargeTimeList = new List<uint>();
        }

        /// <summary>
        /// Uses CarrierWeaponLaunch and no source until Initilize supplies real values.
        /// </summary>
        public LBSpaceProcessSuperWeaponLaunchBase():
            base(
                0,
                0,
                LBSpaceProcessType.CarrierWeaponLaunch,
                null,
                null,
                0,
                null)
        {
            m_unitLaunchList = new List<LBProcessSingleUnitLaunchInfo>();
            m_unitChargeTimeList = new List<uint>();
        }

        public void Initilize(
            uint startTime,
            uint instanceId,
            LBSpaceProcessType type,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            ILBSpaceProcessWeaponLaunchSource processSource)
        {
            base.Initilize(
                startTime,
                instanceId,
                type,
                srcTarget,
                destTarget,
                0,
                processSource);
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            m_bulletFlyTime = 0;
            m_chargeTime = 0;
            m_unitLaunchList.Clear();
            m_unitChargeTimeList.Clear();
            m_endTime = 0;
            m_bulletListLoopIndex = 0;
            m_unitChargeListLoopIndex = 0;
        }

        public void SetBulletFlyTime(ushort bulletFlyTime)
        {
            m_bulletFlyTime = bulletFlyTime;
        }

        public ushort GetBulletFlyTime()
        {
            return m_bulletFlyTime;
        }

        public uint GetEndTime()
        {
            return m_endTime;
        }

        public override int GetLaunchCount()
        {
            return m_unitLaunchList.Count;
        }

        public void AddUnitLaunchInfo(LBProcessSingleUnitLaunchInfo unitLaunchInfo)
        {
            m_unitLaunchList.Add(unitLaunchInfo);
            m_endTime = Math.Max(unitLaunchInfo.LaunchTimeAbs, m_endTime);
        }

        public void SortUnitLaunchInfoByLaunchTime()
        {
            m_unitLaunchList.Sort(ComparationForUnitLaunchInfo);
        }

        /// <summary>
        /// Compares LaunchTime, not LaunchTimeAbs. List.Sort is not stable, so infos with equal
        /// times may change order.
        /// </summary>
        private int ComparationForUnitLaunchInfo(
            LBProcessSingleUnitLaunchInfo info1, 
            LBProcessSingleUnitLaunchInfo info2)
        {
            if(info1.LaunchTime == info2.LaunchTime)
            {
                return 0;
            }
            return info1.LaunchTime < info2.LaunchTime ? -1 : 1;
        }

        /// <summary>
        /// Charge times are relative to m_startTime, and the list position doubles as the unit
        /// index reported to the source; Tick expects them added in ascending order.
        /// </summary>
        public void AddUnitChargeInfo(uint chargeTime)
        {
            m_unitChargeTimeList.Add(chargeTime);
        }

        public override void Tick(uint currTime)
        {
            // 先充能
            while (m_unitChargeListLoopIndex < m_unitChargeTimeList.Count)
            {
                uint chargeTime = m_unitChargeTimeList[m_unitChargeListLoopIndex];
                // Stops at the first charge not yet due, so a later entry with an earlier time
                // waits behind it.
                if (m_startTime + chargeTime <= currTime)
                {
                    this.ProcessSource.OnProcessUnitStartCharge(this, (ushort)m_unitChargeListLoopIndex);
                }
                else
                {
                    break;
                }

                m_unitChargeListLoopIndex++;
            }

            while (m_bulletListLoopIndex < m_unitLaunchList.Count)
            {
                LBProcessSingleUnitLaunchInfo info = m_unitLaunchList[m_bulletListLoopIndex];
                if (info.LaunchTimeAbs <= currTime)
                {
                    ProcessSource.OnProcessUnitFire(this, info.Index);
                    // A fire callback can cancel the process; the loop then stops without moving
                    // the cursor past this entry.
                    if (IsCancel())
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }

                m_bulletListLoopIndex++;
            }


            // With both lists empty, the first Tick ends the process.
            if (m_bulletListLoopIndex == m_unitLaunchList.Count && 
                m_unitChargeListLoopIndex == m_unitChargeTimeList.Count)
            {
                this.OnProcessEnd();
            }
        }

        public List<LBProcessSingleUnitLaunchInfo> GetBulletList()
        {
            return m_unitLaunchList;
        }

        /// <summary>
        /// Linear search by Index, not by list position; returns null when no info has that index.
        /// </summary>
        public LBProcessSingleUnitLaunchInfo GetBulletInfoByIndex(int index)
        {
            foreach(LBProcessSingleUnitLaunchInfo info in m_unitLaunchList)
            {
                if(info.Index == index)
                {
                    return info;
                }
            }
            return null;
        }

        public List<uint> GetUnitChargeList()
        {
            return m_unitChargeTimeList;
        }

        /// <summary>
        /// Null if the stored source does not implement ILBSpaceProcessWeaponLaunchSource.
        /// </summary>
        protected ILBSpaceProcessWeaponLaunchSource ProcessSource
        {
            get
            {
                return m_processSource as ILBSpaceProcessWeaponLaunchSource;
            }
        }
    }
}
