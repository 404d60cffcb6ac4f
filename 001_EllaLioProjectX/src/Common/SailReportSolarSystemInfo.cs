/*
 * Holds a serializable per-solar-system sail report: the system's id and name plus a list of timed
 * events. Each nested event measures its own wall-clock duration: EventStart stamps the local
 * start time and sets the recording flag, and EventStop turns the elapsed span into seconds and
 * clears the flag.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class SailReportSolarSystemInfo
    {
        /// <summary>
        /// 远航行星系id
        /// </summary>
        public int m_solarSystemId;
        /// <summary>
        /// 远航行星系名
        /// </summary>
        public string m_solarSystemName;
        /// <summary>
        /// 远航行星系查询过程记录
        /// </summary>
        public List<SailReportEvent> m_sailReportEvents;
        /// <summary>
        /// The list is created here, so callers can add events without a null check.
        /// </summary>
        public SailReportSolarSystemInfo()
        {
            m_sailReportEvents = new List<SailReportEvent>();
        }

        /// <summary>
        /// 远航事件封装类
        /// </summary>
        [Serializable]
        public class SailReportEvent
        {
            /// <summary>
            /// 远航事件类型    目的地行星查询  目的地行星附近恒星查询
            /// </summary>
            public SailReportEventType m_eventType;
            /// <summary>
            /// 远航事件名（目的行星名和目的恒星名）
            /// </summary>
            public string m_eventName;
            /// <summary>
            /// 远航时间
            /// </summary>
            public float m_duration;
            /// <summary>
            /// 远航事件开始时间
            /// </summary>
            public DateTime m_eventStartTime;
            /// <summary>
            /// 该远航事件是否正处理中
            /// </summary>
            protected bool m_isRecording;
            public SailReportEvent()
            {
            }
            /// <summary>
            /// 远航事件计时器启动
            /// </summary>
            public void EventStart()
            {
                // Resets the duration so a restarted event does not keep an earlier value.
                m_eventStartTime = DateTime.Now;
                m_duration = 0;
                m_isRecording = true;
            }
            /// <summary>
            /// 远航事件计时器停止
            /// </summary>
            public void EventStop()
            {
                // Stored as float seconds; e.g. stopping 2.5 seconds after EventStart stores 2.5.
                m_duration = (float)(DateTime.Now - m_eventStartTime).TotalSeconds;
                m_isRecording = false;
            }
            /// <summary>
            /// 判断远航事件是否已经停止记录
            /// </summary>
            public bool IsEventStoped()
            {
                // Also true for an event never started, since the flag defaults to false.
                return m_isRecording == false;
            }
        }
    }
}
