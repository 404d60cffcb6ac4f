/*
 * Drives a gun burst as one timed process. Each fired unit has a launch-info record, charges have
 * their own times, and Tick tells the weapon source when each charge starts and when each unit
 * fires. Callers initialise the process, add launch infos with their launch times already set, add
 * charge times, and sort the launch list before ticking. Tick walks both lists with forward-only
 * cursors and stops at the first entry that is still in the future. The process ends only once
 * both cursors have passed the end of their lists, and ClearProcess empties the lists and resets
 * the cursors for reuse.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessBulletGunLaunch : LBSpaceProcessWeaponLaunchBase
    {
        protected ushort m_bulletFlyTime;
        protected List<LBProcessSingleUnitLaunchInfo> m_unitLaunchList = new List<LBProcessSingleUnitLaunchInfo>();
        protected List<uint> m_unitChargeTimeList = new List<uint>();
        /// <summary>
        /// The latest absolute launch time among the added units; it is updated only in
        /// AddUnitLaunchInfo.
        /// </summary>
        protected uint m_endTime;

        /// <summary>
        /// Cursors into the launch list and the charge list; entries before each cursor have
        /// already been notified.
        /// </summary>
        protected int m_bulletListLoopIndex;
        protected int m_unitChargeListLoopIndex;

        public LBSpaceProcessBulletGunLaunch()
            : base(0, 0, LBSpaceProcessType.BulletGunLaunch, null, null, 0, null)
        {

        }

        public LBSpaceProcessBulletGunLaunch(
            uint startTime, 
            uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            int groupIndex,
            ILBSpaceProcessWeaponLaunchSource processSource)
            : base(
                  startTime,
                  instanceId,
                  LBSpaceProcessType.BulletGunLaunch, 
                  srcTarget, 
                  destTarget, 
                  groupIndex,
                  processSource)
        {

        }

        public void Initilize(
            uint startTime,
            uint instanceId,
            ILBSpaceTarget srcTarget,
            ILBSpaceTarget destTarget,
            int groupIndex,
            ILBSpaceProcessWeaponLaunchSource processSource)
        {
            this.Initilize(
                  startTime,
                  instanceId,
                  LBSpaceProcessType.BulletGunLaunch,
                  srcTarget,
                  destTarget,
                  groupIndex,
                  processSource);
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            m_bulletFlyTime = 0;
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

        /// <summary>
        /// Set the unit's launch time before adding it, because m_endTime is taken from its
        /// LaunchTimeAbs at this point.
        /// </summary>
        public void AddUnitLaunchInfo(LBProcessSingleUnitLaunchInfo unitLaunchInfo)
        {
            m_unitLaunchList.Add(unitLaunchInfo);
            m_endTime = Math.Max(unitLaunchInfo.LaunchTimeAbs, m_endTime);
        }

        /// <summary>
        /// Charge times are relative to the process start and are never sorted here, so they must
        /// be added in ascending order for Tick to reach each one on time.
        /// </summary>
        public void AddUnitChargeInfo(uint chargeTime)
        {
            m_unitChargeTimeList.Add(chargeTime);
        }

        public void SortUnitLaunchInfoByLaunchTime()
        {
            m_unitLaunchList.Sort(ComparationForUnitLaunchInfo);
        }
        /// <summary>
        /// Orders by relative LaunchTime, ascending. List.Sort is not stable, so units with equal
        /// times may change places.
        /// </summary>
        int ComparationForUnitLaunchInfo(LBProcessSingleUnitLaunchInfo info1, LBProcessSingleUnitLaunchInfo info2)
        {
            if (info1.LaunchTime == info2.LaunchTime)
            { return 0; }
            else if (info1.LaunchTime < info2.LaunchTime)
            { return -1; }
            return 1;
        }

        public override int GetLaunchCount()
        {
            return m_unitLaunchList.Count;
        }

        public override void Tick(uint currTime)
        {
            // Example: start 100, charge times 0 and 50, launches at absolute 120 and 160, tick at
            // 130. Charge 0 fires (100 <= 130) and charge 50 waits (150 > 130); launch 120 fires
            // and launch 160 waits.
            while (m_unitChargeListLoopIndex < m_unitChargeTimeList.Count)
            {
                uint chargeTime = m_unitChargeTimeList[m_unitChargeListLoopIndex];
                if (m_startTime + chargeTime <= currTime)
                {
                    // The cursor position is passed as the charge index, cast to ushort.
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
                LBProcessSingleUnitLaunchInfo unitLaunchInfo = m_unitLaunchList[m_bulletListLoopIndex];
                if (unitLaunchInfo.LaunchTimeAbs <= currTime)
                {
                    this.ProcessSource.OnProcessUnitFire(this, unitLaunchInfo.Index);
                    // If the fire callback cancelled the process, the loop stops before the cursor
                    // moves past this unit.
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

            // When both lists are empty, the process ends on its first tick.
            if (m_bulletListLoopIndex == m_unitLaunchList.Count
                && m_unitChargeListLoopIndex == m_unitChargeTimeList.Count)
            {
                this.OnProcessEnd();
            }

        }

        public List<LBProcessSingleUnitLaunchInfo> GetUnitLaunchList()
        {
            return m_unitLaunchList;
        }

        public List<uint> GetUnitChargeList()
        {
            return m_unitChargeTimeList;
        }

        /// <summary>
        /// Matches on each record's Index field, not its list position; a linear search that
        /// returns null when nothing matches.
        /// </summary>
        public LBProcessSingleUnitLaunchInfo GetUnitLaunchInfoByIndex(int index)
        {
            foreach (var v in m_unitLaunchList)
            {
                if (v.Index == index)
                {
                    return v;
                }
            }
            return null;
        }

        /// <summary>
        /// Null when the stored source does not implement the weapon launch source interface.
        /// </summary>
        protected ILBSpaceProcessWeaponLaunchSource ProcessSource
        {
            get { return m_processSource as ILBSpaceProcessWeaponLaunchSource; }
        }
    }

    [Serializable]
    public class LBProcessSingleUnitLaunchInfo
    {
        /// <summary>
        /// Relative to the launch process start. LaunchTimeAbs is the absolute time that Tick
        /// compares with the current time.
        /// </summary>
        public uint LaunchTime;
        /// <summary>
        /// Bit flags: 0x01 is hit, 0x02 is critical and 0x04 is pre-calculated destroy.
        /// </summary>
        public byte Flag;
        public ushort Index;
        //运行期变量
        public uint LaunchTimeAbs;

        public LBProcessSingleUnitLaunchInfo()
        {

        }

        public void SetIndex(ushort index)
        {
            this.Index = index;
        }

        /// <summary>
        /// Example: currTime 500 and launchTime 40 give LaunchTimeAbs 540.
        /// </summary>
        public void SetLaunchTime(uint currTime, uint launchTime)
        {
            this.LaunchTime = launchTime;
            this.LaunchTimeAbs = currTime + launchTime;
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

        /// <summary>
        /// Only sets the bit; nothing in this class clears it again.
        /// </summary>
        public void SetPreCalcDestroy()
        {
            Flag = (byte)(Flag | 0x04);
        }

        public bool GetPreCalcDestroy()
        {
            return ((this.Flag & 0x04) != 0);
        }
    }
}
