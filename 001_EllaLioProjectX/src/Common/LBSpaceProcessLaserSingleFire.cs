/*
 * Drives one laser unit's damage over time. Each Tick turns the time elapsed since the start into
 * whole 500-unit intervals and reports each interval not yet reported to the laser launch source
 * through OnProcessUnitFireOnHit, passing that interval's offset. The process ends once the
 * current time reaches the start plus m_t3EndTime. The damage info, phase times, critical rate and
 * unit index are stored so the source can read them back.
 */
namespace EllaLio.ProjectX.Common
{
    using System;

    [System.Serializable]
    public class LBSpaceProcessLaserSingleFire : LBSpaceProcess
    {
        /// <summary>
        /// T1阶段结束时间 绝对时间
        /// </summary>
        protected uint m_t1EndTime;
        /// <summary>
        /// T2阶段结束时间 绝对时间
        /// </summary>
        protected uint m_t2EndTime;
        /// <summary>
        /// T3阶段结束时间 绝对时间
        /// </summary>
        protected uint m_t3EndTime;

        /// <summary>
        /// 造成伤害
        /// </summary>
        protected readonly LBBulletDamageInfo m_damageInfo;

        /// <summary>
        /// 激光伤害总Tick次数
        /// 随着激光的发射进度,使用OnHit的次数
        /// </summary>
        protected uint m_tickedOnHitCount;

        /// <summary>
        /// 激光的暴击概率, 万分制
        /// </summary>
        protected float m_criticalRate;

        protected ushort m_unitFireIndex;

        public LBSpaceProcessLaserSingleFire(ushort unitFireIndex, uint startTime, uint instanceId, LBSpaceProcessType processType, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, ILBSpaceProcessLaserLaunchSource processSource)
            : base(startTime, instanceId, LBSpaceProcessType.LaserSingleFire, srcTarget, destTarget, processSource)
        {
            m_processSource = processSource;
            m_unitFireIndex = unitFireIndex;
            // The damage object is created once and is readonly; SetDamage passes it to the given
            // info's SetValueTo, so this reference never changes.
            m_damageInfo = new LBBulletDamageInfo();
        }

        public LBSpaceProcessLaserSingleFire()
            : base(0, 0, LBSpaceProcessType.LaserSingleFire, null, null, null)
        {
            m_damageInfo = new LBBulletDamageInfo();
        }

        public void Initilize(ushort unitFireIndex, uint startTime, uint instanceId, LBSpaceProcessType processType, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, ILBSpaceProcessLaserLaunchSource processSource)
        {
            Initilize(startTime, instanceId, LBSpaceProcessType.LaserSingleFire, srcTarget, destTarget, processSource);
            m_processSource = processSource;
            m_unitFireIndex = unitFireIndex;
        }

        public override void ClearProcess()
        {
            base.ClearProcess();
            m_t1EndTime = 0;
            m_t2EndTime = 0;
            m_t3EndTime = 3;
            // The readonly damage object is cleared in place because it cannot be replaced.
            m_damageInfo.Clear();
            m_tickedOnHitCount = 0;
            m_criticalRate = 0.0f;
            m_unitFireIndex = 0;
        }

        public void SetDamage(LBBulletDamageInfo damageInfo)
        {
            damageInfo.SetValueTo(m_damageInfo);
        }

        public void SetAttackTime(uint t1EndTime, uint t2EndTime, uint t3EndTime)
        {
            m_t1EndTime = t1EndTime;
            m_t2EndTime = t2EndTime;
            m_t3EndTime = t3EndTime;
        }

        public void SetCriticalRate(float propertyCriticalRateFinal)
        {
            m_criticalRate = propertyCriticalRateFinal;
        }

        public LBBulletDamageInfo GetDamageInfo()
        {
            return m_damageInfo;
        }

        /// <summary>
        /// Returns all three phase times exactly as SetAttackTime stored them.
        /// </summary>
        public void GetAttackTime(out uint t1EndTime, out uint t2EndTime, out uint t3EndTime)
        {
            t1EndTime = m_t1EndTime;
            t2EndTime = m_t2EndTime;
            t3EndTime = m_t3EndTime;
        }

        public float GetCriticalRate()
        {
            return m_criticalRate;
        }


        public ushort GetUnitFireIndex()
        {
            return m_unitFireIndex;
        }

        public override void Tick(uint currTime)
        {
            // The clamp also keeps the unsigned subtraction below from wrapping around when the
            // current time is earlier than the start.
            if(currTime < m_startTime)
            {
                // A time before the start is treated as the start itself, so no tick is applied.
                currTime = m_startTime;
            }
            //Step1:看一下这个Time对应的是第几次Tick.
            uint currTickCount = (currTime - m_startTime) / 500;
            //不会出现负数情况,都是正常时间
            if (currTickCount < m_tickedOnHitCount)
            {
                //不应该出现这种情况
                currTickCount = 0;
            }
            else
            {
                // Only intervals not yet reported remain: start 1000 and currTime 2700 give
                // 1700/500 = 3 intervals, and with 1 already reported this leaves 2.
                currTickCount -= m_tickedOnHitCount;
            }
            var processSource = m_processSource as ILBSpaceProcessLaserLaunchSource;
            // Offsets resume after the last reported interval: with 1 already reported and 2 new
            // intervals, the loop sends 1000 and then 1500, both measured from the start.
            uint currTime2 = m_tickedOnHitCount * 500;
            for (int i = 0; i < currTickCount; i++)
            {
                currTime2 += 500;
                processSource.OnProcessUnitFireOnHit(this, currTime2);
                // On cancel the loop stops early, but the line below still adds the full count, so
                // the skipped intervals also count as reported.
                if(IsCancel())
                {
                    break;
                }
            }
            m_tickedOnHitCount += currTickCount;
            // The end test uses the adjusted currTime, which for an early call is m_startTime.
            if (currTime >= m_startTime + m_t3EndTime)
            {
                // The test adds m_t3EndTime to m_startTime, treating it as an offset: with start
                // 1000 and T3 2000, the first Tick at 3000 or later ends the process, after that
                // Tick's hits are sent.
                OnProcessEnd();
            }
        }
    }
}
