using System;
using System.Collections.Generic;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// Holds actions to be run at the next update: the owner calls Tick from its Update, and each
    /// action added before that tick runs once, in the order added. Actions added while a tick
    /// runs wait for the following tick.
    /// </summary>
    public class NextUpdateExecutor
    {
        private List<Action> m_pendingActionList = new List<Action>();
        private List<Action> m_runningActionList = new List<Action>();

        public void AddNextUpdateExecution(Action action)
        {
            if (action == null)
            {
                return;
            }
            m_pendingActionList.Add(action);
        }

        public void Tick()
        {
            if (m_pendingActionList.Count == 0)
            {
                return;
            }
            // Swap the lists so actions added by the ones running now go to the next tick.
            var actionList = m_pendingActionList;
            m_pendingActionList = m_runningActionList;
            m_runningActionList = actionList;
            try
            {
                foreach (var action in actionList)
                {
                    action();
                }
            }
            finally
            {
                // An action that throws is not run again on a later tick.
                actionList.Clear();
            }
        }

        public void Clear()
        {
            m_pendingActionList.Clear();
        }
    }
}
