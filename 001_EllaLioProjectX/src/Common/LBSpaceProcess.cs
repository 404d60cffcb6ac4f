/*
 * Runs timed space processes, each holding a start time, an instance id, a type, optional source
 * and destination targets, and a source that gets end and cancel callbacks. A container calls Tick
 * with the current time. Subclasses extend Tick and call OnProcessEnd, and cancellation goes
 * through OnProcessCancel; each of these sets its flag only once and then notifies the source. Ids
 * come from AllocInstanceId, which never returns zero. Pooled objects are reset with ClearProcess
 * and refilled with Initilize, which sets times, id, type and targets but leaves the end, cancel
 * and cancelable flags alone.
 */
using System;
using System.Threading;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBSpaceProcess
    {
        protected uint m_startTime;
        protected bool m_isEnd;
        protected bool m_isCancel;
        protected bool m_cancelable;
        protected uint m_lastTickTime;

        public event Action<LBSpaceProcess> EventOnProcessCancel;

        protected uint m_instanceId;

        protected LBSpaceProcessType m_type;

        protected ILBSpaceTarget m_srcTarget;

        protected ILBSpaceTarget m_destTarget;

        protected ILBSpaceProcessSource m_processSource;

        protected uint m_processForceRemoveTime;

        /// <summary>
        /// Lifetime cap added to the start time to get m_processForceRemoveTime, in the same units
        /// as the times passed to Tick; for a start of 5000 the forced end is 605000.
        /// </summary>
        private const int m_processLifeTimeMax = 600000;

        private static int s_instanceIdSeed = 0;

        public LBSpaceProcess(uint startTime, uint instanceId, LBSpaceProcessType type, 
            ILBSpaceTarget srcTarget = null, ILBSpaceTarget destTarget = null, ILBSpaceProcessSource processSource = null)
        {
            m_cancelable = true;
            m_startTime = startTime;
            m_lastTickTime = startTime;
            m_processForceRemoveTime = startTime + m_processLifeTimeMax;
            m_instanceId = instanceId;
            m_type = type;
            m_srcTarget = srcTarget;
            m_destTarget = destTarget;
            m_processSource = processSource;
        }

        public static uint AllocInstanceId()
        {
            // Interlocked keeps the shared seed atomic across threads. When the counter wraps
            // round to 0, a second increment skips it, because 0 means no id and the container
            // drops processes whose id is 0. Values past int.MaxValue wrap to negative numbers and
            // the cast turns them into large uints, so int.MinValue becomes 2147483648.
            int newProcessInstanceId = Interlocked.Increment(ref s_instanceIdSeed);
            newProcessInstanceId = (newProcessInstanceId == 0) ? Interlocked.Increment(ref s_instanceIdSeed) : newProcessInstanceId;
            return (uint)newProcessInstanceId;
        }

        public void Initilize(uint startTime, uint instanceId, LBSpaceProcessType type,
            ILBSpaceTarget srcTarget = null, ILBSpaceTarget destTarget = null, ILBSpaceProcessSource processSource = null)
        {
            m_startTime = startTime;
            m_lastTickTime = startTime;
            m_processForceRemoveTime = startTime + m_processLifeTimeMax;
            m_instanceId = instanceId;
            m_type = type;
            m_srcTarget = srcTarget;
            m_destTarget = destTarget;
            m_processSource = processSource;
        }

        public uint GetInstanceId()
        {
            return m_instanceId;
        }

        public LBSpaceProcessType GetProcessType()
        {
            return m_type;
        }

        public virtual bool IsEnd()
        {
            return m_isEnd;
        }

        public virtual bool IsCancel()
        {
            return m_isCancel;
        }

        public bool IsCancelable()
        {
            return m_cancelable;
        }

        protected virtual void OnProcessEnd()
        {
            // This guard makes ending idempotent: only the first call sets m_isEnd and notifies
            // the source.
            if (m_isEnd)
            {
                return;
            }
            m_isEnd = true;
            if (m_processSource != null)
            {
                m_processSource.OnProcessEnd(this);
            }
        }

        public virtual void OnProcessCancel()
        {
            // Runs only once, like OnProcessEnd. m_cancelable is not checked here, so callers that
            // care must check IsCancelable first. The source is notified before any event
            // subscribers.
            if (m_isCancel)
            {
                return;
            }
            m_isCancel = true;
            if (m_processSource != null)
            {
                m_processSource.OnProcessCancel(this);
            }
            if (EventOnProcessCancel != null)
            {
                EventOnProcessCancel(this);
            }
        }

        public ILBSpaceTarget GetSrcTarget()
        {
            return m_srcTarget;
        }

        public ILBSpaceTarget GetDestTarget()
        {
            return m_destTarget;
        }

        public uint GetStartTime()
        {
            return m_startTime;
        }

        public virtual void SetProcessSource(ILBSpaceProcessSource processSource)
        {
            m_processSource = processSource;
        }

        public void SetCancelable(bool cancelable)
        {
            m_cancelable = cancelable;
        }

        public virtual void Tick(uint currTime)
        {
            m_lastTickTime = currTime;
            // A process still running at its start time plus 600000 is logged as an error and
            // ended, whatever its subclass is doing.
            if (currTime >= m_processForceRemoveTime)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "{0}::Tick Force Remove! processType = {1}, sourceType = {2}",
                    this.GetType().Name, m_type, m_processSource != null ? m_processSource.GetType().Name : "null");
                OnProcessEnd();
            }
        }

        /// <summary>
        /// Resets flags and references for reuse. The force-remove time is not reset here; the next
        /// Initilize recomputes it.
        /// </summary>
        public virtual void ClearProcess()
        {
            m_startTime = 0;
            m_isEnd = false;
            m_isCancel = false;
            m_cancelable = true;
            m_lastTickTime = 0;
            m_instanceId = 0;
            m_srcTarget = null;
            m_destTarget = null;
            m_processSource = null;
        }
    }
}
