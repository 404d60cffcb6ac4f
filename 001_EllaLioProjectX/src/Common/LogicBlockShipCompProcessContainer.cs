/*
 * Keeps the processes of one ship component and ticks them in batches. New processes wait in a
 * pending list, and cancelled or finished ones wait in a removal set. Tick moves them in and out
 * only before and after its loop over the active list, so that list is never changed while it is
 * being enumerated. Within a Tick, pending processes join first, then each live process ticks,
 * then finished ones leave.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LogicBlockShipCompProcessContainer
        : ILBSpaceProcessContainer
    {
        protected List<LBSpaceProcess> m_toBeAddProcessList;
        protected List<LBSpaceProcess> m_processList;

        protected HashSet<LBSpaceProcess> m_toBeRemoveProcessList;

        public LogicBlockShipCompProcessContainer()
        {
            m_toBeAddProcessList = new List<LBSpaceProcess>();
            m_processList = new List<LBSpaceProcess>();
            m_toBeRemoveProcessList = new HashSet<LBSpaceProcess>();
        }

        public LBSpaceProcess GetProcessByInstanceId(uint instanceId)
        {
            // Pending processes are searched before active ones, so a process registered this
            // frame can be found before it first runs.
            foreach (var process in m_toBeAddProcessList)
            {
                if (process.GetInstanceId() == instanceId)
                {
                    return process;
                }
            }
            foreach (var process in m_processList)
            {
                if (process.GetInstanceId() == instanceId)
                {
                    return process;
                }
            }
            return null;
        }

        public void RegistProcess(LBSpaceProcess process)
        {
            // Only the pending list is checked for duplicates, so a process that is already active
            // can be added a second time.
            if (!m_toBeAddProcessList.Contains(process))
            {
                m_toBeAddProcessList.Add(process);
            }
        }

        public void CancelProcess(LBSpaceProcess process)
        {
            // Cancel callbacks fire right away, while removal from the list waits for the next
            // TickRemove. The set check makes repeat cancels do nothing.
            if (!m_toBeRemoveProcessList.Contains(process))
            {
                process.OnProcessCancel();
                m_toBeRemoveProcessList.Add(process);
            }
        }

        public void CancelAllProcessByDestTarget(ILBSpaceTarget destTarget)
        {
            foreach (var process in m_processList)
            {
                // Matches on object id rather than reference and scans only active processes, so
                // pending processes for the same target are kept.
                if (process.GetDestTarget().GetObjectId() == destTarget.GetObjectId())
                {
                    CancelProcess(process);
                }
            }
        }

        public void Tick(uint currTime)
        {
            TickAdd();
            foreach (var process in m_processList)
            {
                // Ended or cancelled processes are not ticked again. A process that ends or is
                // cancelled during its own Tick is caught by the check below in the same pass.
                if (!process.IsEnd() && !process.IsCancel())
                {
                    process.Tick(currTime);
                }

                if (process.IsEnd() || process.IsCancel())
                {
                    if (!m_toBeRemoveProcessList.Contains(process))
                    {
                        m_toBeRemoveProcessList.Add(process);
                    }
                }
            }
            TickRemove();
        }

        protected void TickAdd()
        {
            foreach (var process in m_toBeAddProcessList)
            {
                // Id 0 is the unset value, so such a process is skipped, and the Clear below drops
                // it from pending as well.
                if (process.GetInstanceId() == 0)
                {
                    CommonLogHelper.LogImp.DebugLog(false, "Add a process, but instanceId == 0");
                    continue;
                }
                AddProcess(process);
            }
            m_toBeAddProcessList.Clear();
        }

        protected void TickRemove()
        {
            foreach (var process in m_toBeRemoveProcessList)
            {
                ReomveProcess(process);
            }
            m_toBeRemoveProcessList.Clear();
        }

        protected void AddProcess(LBSpaceProcess process)
        {
            m_processList.Add(process);
        }

        protected virtual void ReomveProcess(LBSpaceProcess process)
        {
            m_processList.Remove(process);
            // Also removes the process from pending, which covers a process removed before TickAdd
            // picked it up.
            if (m_toBeAddProcessList.Contains(process))
            {
                m_toBeAddProcessList.Remove(process);
            }
        }
    }
}
