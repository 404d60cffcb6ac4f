/*
 * Holds the live space processes in a set, ticks them all with the current time, and drops those
 * that end, are cancelled or throw. Removal is deferred: cancelled and finished processes go into
 * a second set and leave the main set only in TickRemove, after the loop. This is needed because a
 * HashSet must not be changed while it is being enumerated. Lookup by instance id and cancellation
 * by source or destination object id each scan the whole set.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSpaceProcessContainer : ILBSpaceProcessContainer
    {
        protected HashSet<LBSpaceProcess> m_processList = new HashSet<LBSpaceProcess>();
        protected HashSet<LBSpaceProcess> m_toBeRemoveProcessList = new HashSet<LBSpaceProcess>();

        public LBSpaceProcess GetProcessByInstanceId(uint instanceId)
        {
            foreach (var v in m_processList)
            {
                if (v.GetInstanceId() == instanceId)
                {
                    return v;
                }
            }
            return null;
        }

        public void RegistProcess(LBSpaceProcess process)
        {
            m_processList.Add(process);
        }

        /// <summary>
        /// The pending-removal set guards this, so cancelling the same process twice calls
        /// OnProcessCancel only once.
        /// </summary>
        public void CancelProcess(LBSpaceProcess process)
        {
            if (!m_toBeRemoveProcessList.Contains(process))
            {
                process.OnProcessCancel();
                m_toBeRemoveProcessList.Add(process);
            }
        }

        public void CancelAllProcessBySrcTarget(ILBSpaceTarget srcTarget)
        {
            foreach (var v in m_processList)
            {
                if (v.GetSrcTarget().GetObjectId() == srcTarget.GetObjectId())
                {
                    CancelProcess(v);
                }
            }
        }

        public void CancelAllProcessByDestTarget(ILBSpaceTarget destTarget)
        {
            foreach (var v in m_processList)
            {
                // Processes without a destination are skipped.
                if (v.GetDestTarget() != null && v.GetDestTarget().GetObjectId() == destTarget.GetObjectId())
                {
                    CancelProcess(v);
                }
            }
        }

        public void Tick(uint currTime)
        {
            foreach (var v in m_processList)
            {
                // An exception from one process is logged and that process is queued for removal,
                // so the other processes still tick.
                try
                {
                    v.Tick(currTime);
                }
                catch (Exception ex)
                {
                    CommonLogHelper.LogImp.ErrorLog(
                        true,
                        "LBSpaceProcessContainer::Tick error processType={0} ex={1}",
                        v.GetProcessType(),
                        ex
                        );
                        
                    m_toBeRemoveProcessList.Add(v);
                }

                if (v.IsEnd() || v.IsCancel())
                {
                    if (!m_toBeRemoveProcessList.Contains(v))
                    {
                        m_toBeRemoveProcessList.Add(v);
                    }                    
                }
            }

            TickRemove();
        }

        protected void TickRemove()
        {
            foreach (var v in m_toBeRemoveProcessList)
            {
                ReomveProcess(v);
            }
            m_toBeRemoveProcessList.Clear();
        }

        /// <summary>
        /// Overridable removal step, called once for each queued process.
        /// </summary>
        protected virtual void ReomveProcess(LBSpaceProcess process)
        {
            m_processList.Remove(process);
        }
    }

}
