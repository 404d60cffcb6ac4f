/*
 * Schedules a laser weapon's firing as two queues of times measured from the process start: charge
 * times, and launch entries that pair a unit index with a time. Callers fill the queues with
 * AddUnitChargeInfo and AddUnitLaunch, may sort the launches by time, and store the phase end
 * times and critical rate. Tick walks each queue with a cursor that persists between calls,
 * notifying the laser source for every entry whose absolute time has arrived. The process ends
 * once both cursors reach their list ends, and ClearProcess resets all of this state on the
 * instance.
 */
namespace EllaLio.ProjectX.Common
{
    using System.Collections.Generic;

    [System.Serializable]
    public class LBSpaceProcessLaserLaunch : LBSpaceProcessWeaponLaunchBase
    {
        /// <summary>
        /// The T1/T2/T3 end times are only stored here and returned by the getters; Tick does not
        /// read them.
        /// </summary>
        protected uint m_t1EndTime;
        protected uint m_t2EndTime;
        protected uint m_t3EndTime;
        /// <summary>
        /// Stored for callers through GetCriticalRateFinal; Tick does not use it.
        /// </summary>
        protected float m_propertyCriticalRateFinal;
        /// <summary>
        /// 这个激光发射的各个小单元,按启动时间发射
        /// </summary>
        protected List<KeyValuePair<ushort, uint>> m_unitLaunchList;
        /// <summary>
        /// 积攒阶段的光束单位
        /// </summary>
        protected List<uint> m_unitChargeTimeList;
        /// <summary>
        /// 运行时每个小单元的计算下标
        /// </summary>
        protected int m_unitLaunchListLoopIndex;
        /// <summary>
        /// 积攒过程中的
        /// </summary>
        protected int m_unitChargeListLoopIndex;

        public LBSpaceProcessLaserLaunch(uint startTime, uint instanceId, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, int groupIndex, ILBSpaceProcessLaserLaunchSource processSource)
            : base(startTime, instanceId, LBSpaceProcessType.LaserLaunch, srcTarget, destTarget, groupIndex, processSource)
        {
            m_unitLaunchList = new List<KeyValuePair<ushort, uint>>();
            m_unitChargeTimeList = new List<uint>();
        }

        /// <summary>
        /// The parameterless form passes zero and null to the base, so Initilize must supply the
        /// source before Tick reaches a due entry, because Tick calls through ProcessSource.
        /// </summary>
        public LBSpaceProcessLaserLaunch()
            : base(0, 0, LBSpaceProcessType.LaserLaunch, null, null, 0, null)
        {
            m_unitLaunchList = new List<KeyValuePair<ushort, uint>>();
            m_unitChargeTimeList = new List<uint>();
        }

        public void Initilize(uint startTime, uint instanceId, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, int groupIndex, ILBSpaceProcessLaserLaunchSource processSource)
        {
            // Forwards to the base with the type fixed to LaserLaunch; the lists and cursors are
            // not reset here, ClearProcess does that.
            Initilize(startTime, instanceId, LBSpaceProcessType.LaserLaunch, srcTarget, destTarget, groupIndex, processSource);
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            m_t1EndTime = 0;
            m_t2EndTime = 0;
            m_t3EndTime = 0;
            m_propertyCriticalRateFinal = 0.0f;
            // Both lists are emptied and both cursors zeroed together, so a later Tick never
            // resumes partway into an old list.
            m_unitLaunchList.Clear();
            m_unitChargeTimeList.Clear();
            m_unitLaunchListLoopIndex = 0;
            m_unitChargeListLoopIndex = 0;
        }

        public uint GetT1EndTime()
        {
            return m_t1EndTime;
        }

        public uint GetT2EndTime()
        {
            return m_t2EndTime;
        }

        public uint GetT3EndTime()
        {
            return m_t3EndTime;
        }

        public float GetCriticalRateFinal()
        {
            return m_propertyCriticalRateFinal;
        }

        /// <summary>
        /// 获取所有的发射单元信息 KeyValuePair 发射单元序号+发射时间
        /// </summary>
        public List<KeyValuePair<ushort, uint>> GetUnitLaunchList()
        {
            // Returns the live list, not a copy, so edits by the caller change what Tick fires.
            return m_unitLaunchList;
        }

        public List<uint> GetUnitChargeList()
        {
            return m_unitChargeTimeList;
        }

        public override int GetLaunchCount()
        {
            // Counts launch entries only; charge entries are not included.
            return m_unitLaunchList.Count;
        }

        public uint GetUnitLaunchTimeAbsByIndex(ushort unitIndex)
        {
            // A linear scan returns the first entry with the given unit index, made absolute by
            // adding the start: start 1000 and offset 250 give 1250. It returns 0 when no entry
            // matches.
            foreach (KeyValuePair<ushort, uint> info in m_unitLaunchList)
            {
                if (info.Key == unitIndex)
                {
                    return info.Value + m_startTime;
                }
            }
            return 0;
        }

        public void SetAttackTime(uint t1EndTime, uint t2EndTime, uint t3Endtime)
        {
            m_t1EndTime = t1EndTime;
            m_t2EndTime = t2EndTime;
            m_t3EndTime = t3Endtime;
        }

        public void SetCriticalRate(float propertyCriticalRateFinal)
        {
            m_propertyCriticalRateFinal = propertyCriticalRateFinal;
        }

        /// <summary>
        /// 按单元Index从小到大的顺序添加发射时间，发射时间为相对时间：startTime+processTime=AbsTime
        /// </summary>
        public void AddUnitLaunch(ushort index, uint processTime)
        {
            // No ordering check is made; entries stay in call order until SortUnitLaunchTime runs.
            m_unitLaunchList.Add(new KeyValuePair<ushort, uint>(index, processTime));
        }

        /// <summary>
        /// 激光单元积攒阶段的相对时间,按光积攒完成的时间升序排序,激光需要先按积攒时间启动绘制
        /// </summary>
        public void AddUnitChargeInfo(uint chargeTime)
        {
            // Appended as given; Tick relies on ascending order, because it stops at the first
            // entry that is not yet due.
            m_unitChargeTimeList.Add(chargeTime);
        }

        public void SortUnitLaunchTime()
        {
            // List.Sort is not stable, so entries with equal times may end up in any order
            // relative to each other.
            m_unitLaunchList.Sort(ComparationForUnitLaunchInfo);
        }

        private int ComparationForUnitLaunchInfo(KeyValuePair<ushort, uint> info1, KeyValuePair<ushort, uint> info2)
        {
            // Compares only the time, ascending; the unit index plays no part in the order.
            if (info1.Value == info2.Value)
            {
                return 0;
            }
            else if (info1.Value < info2.Value)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Each loop stops at the first entry that is not yet due and keeps its cursor for the next
        /// call, so each entry is notified once and each list must be in ascending time order.
        /// </summary>
        public override void Tick(uint currTime)
        {
            //Step1:积攒阶段
            while (m_unitChargeListLoopIndex < m_unitChargeTimeList.Count)
            {
                uint chargeTime = m_unitChargeTimeList[m_unitChargeListLoopIndex];
                if (m_startTime + chargeTime <= currTime)
                {
                    // The charge notification passes the entry's position in the charge list as
                    // the unit index, not a key from the launch list.
                    ProcessSource.OnProcessUnitStartCharge(this, (ushort)m_unitChargeListLoopIndex);
                }
                else
                {
                    break;
                }
                ++m_unitChargeListLoopIndex;
            }
            //Step2:发射阶段
            while (m_unitLaunchListLoopIndex < m_unitLaunchList.Count)
            {
                KeyValuePair<ushort, uint> info = m_unitLaunchList[m_unitLaunchListLoopIndex];
                if(m_startTime + info.Value <= currTime)
                {
                    //执行对单一单元(index=info.Key)的发射操作
                    ProcessSource.OnProcessUnitFire(this, info.Key);
                    // On cancel the loop exits before advancing the cursor, so the end check below
                    // fails and OnProcessEnd is not called in this Tick.
                    if(IsCancel())
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
                ++m_unitLaunchListLoopIndex;
            }
            // Both cursors must be at their list ends; if both lists are empty, the first Tick
            // ends the process at once.
            if(m_unitLaunchListLoopIndex == m_unitLaunchList.Count && m_unitChargeListLoopIndex == m_unitChargeTimeList.Count)
            {
                OnProcessEnd();
            }
        }

        protected ILBSpaceProcessLaserLaunchSource ProcessSource
        {
            get
            {
                // The as-cast yields null when the stored source is not a laser launch source.
                return m_processSource as ILBSpaceProcessLaserLaunchSource;
            }
        }
    }
}
