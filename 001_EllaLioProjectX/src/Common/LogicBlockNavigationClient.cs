/*
 * Tracks client navigation between solar systems from server notices and raises events for start,
 * destination change, stop and arrival. Its state is the start and end solar system ids, which
 * stop and arrival reset to 0. PostInitialize must run so arrivals are seen through the
 * character's solar-system-changed event.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockNavigationClient: LogicBlockNavigationBase
    {
        public LogicBlockNavigationClient()
            : base()
        {
        }

        /// <summary>
        /// m_lbCharacter must be a LogicBlockCharacterClient, or the cast throws.
        /// </summary>
        public override bool PostInitialize()
        {
            ((Client.LogicBlockCharacterClient)m_lbCharacter).EventOnSolarSystemChanged += OnSolarSystemChanged;
            return true;
        }

        public void OnNavigationInfoNtf(int startSolarSystemId, int endSolarSystemId)
        {
            // A notice is a destination change only when a route is already running and either id
            // differs; otherwise, including a repeat of the same route, start is raised.
            bool isChangingTarget = IsNavigationInProcess() && (startSolarSystemId != m_startSolarSystemId
                || endSolarSystemId != m_endSolarSystemId);

            m_startSolarSystemId = startSolarSystemId;
            m_endSolarSystemId = endSolarSystemId;

            if (isChangingTarget)
            {
                if (EventOnNavigationDestChanged != null)
                {
                    EventOnNavigationDestChanged.Invoke();
                }
            }
            else
            {
                if (EventOnNavigationStart != null)
                {
                    EventOnNavigationStart.Invoke();
                }
            }
        }

        public void OnNavigationStop()
        {
            m_endSolarSystemId = m_startSolarSystemId = 0;
            if (EventOnNavigationStop != null)
            {
                EventOnNavigationStop.Invoke();
            }
        }

        public void OnSolarSystemChanged(int solarSystemId)
        {
            // Only reaching the end system counts; passing other systems changes nothing.
            if (IsNavigationInProcess() && solarSystemId == m_endSolarSystemId)
            {
                m_endSolarSystemId = m_startSolarSystemId = 0;
                if (EventOnNavigationFinished != null)
                {
                    EventOnNavigationFinished.Invoke();
                }
            }
        }

        #region Event

        public event Action EventOnNavigationStart;
        public event Action EventOnNavigationStop;
        public event Action EventOnNavigationDestChanged;
        public event Action EventOnNavigationFinished;

        #endregion
    }
}
