using System;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// A UI task's action run after a delay that can be called off: it runs once the delay of the
    /// last Post is over, unless Cancel or a later Post came first or the task has stopped.
    /// </summary>
    public class UITaskDelayedAction
    {
        private readonly UITaskBase m_task;
        private readonly Action m_action;
        private int m_serial;

        public UITaskDelayedAction(UITaskBase task, Action action)
        {
            m_task = task;
            m_action = action;
        }

        public void Post(float delaySeconds)
        {
            var serial = ++m_serial;
            m_task.PostDelayTimeExecuteAction(() =>
            {
                if (serial == m_serial && m_task.State != Task.TaskState.Stopped)
                {
                    ++m_serial;
                    m_action();
                }
            }, delaySeconds);
        }

        public void Cancel()
        {
            ++m_serial;
        }
    }
}
