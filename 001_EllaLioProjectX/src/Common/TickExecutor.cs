using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Runs an action once per interval of space time. Tick is called with the current time as
    /// often as the owner ticks; the first call only sets the start, and each later call runs the
    /// action once for every whole interval that has passed. While paused no time is counted, so
    /// resuming starts a fresh interval.
    /// </summary>
    [Serializable]
    public class TickExecutor
    {
        private readonly Action m_action;
        private readonly uint m_interval;
        private bool m_isPaused;
        private bool m_hasStartTime;
        private uint m_nextTickTime;

        public TickExecutor(Action action, uint interval)
        {
            m_action = action;
            m_interval = Math.Max(interval, 1u);
        }

        public void PauseTick()
        {
            m_isPaused = true;
        }

        public void ResumeTick()
        {
            if (m_isPaused)
            {
                m_isPaused = false;
                m_hasStartTime = false;
            }
        }

        public void Tick(uint currTime)
        {
            if (m_isPaused)
            {
                return;
            }
            if (!m_hasStartTime)
            {
                m_hasStartTime = true;
                m_nextTickTime = currTime + m_interval;
                return;
            }
            while (currTime >= m_nextTickTime)
            {
                m_nextTickTime += m_interval;
                if (m_action != null)
                {
                    m_action();
                }
                if (m_isPaused)
                {
                    return;
                }
            }
        }
    }
}
