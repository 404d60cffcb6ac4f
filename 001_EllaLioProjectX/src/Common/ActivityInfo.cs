using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// An activity of the calendar: whether it is open to the player and its time window.
    /// </summary>
    [Serializable]
    public class ActivityInfo
    {
        public ActivityType m_type;
        public bool m_available;
        public DateTime m_startTime;
        public DateTime m_endTime;
    }
}
