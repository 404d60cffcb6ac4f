using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        public partial class DataSectionSignalListInfo
        {
            // Emergency signal requests wait here until they are sent; they are not cached.
            [NonSerialized]
            private Queue<EmergencySignalReqQueueItem> m_emergencySignalReqQueue;

            public void EnqueueEmergencySignalReq(EmergencySignalReqQueueItem item)
            {
                if (m_emergencySignalReqQueue == null)
                {
                    m_emergencySignalReqQueue = new Queue<EmergencySignalReqQueueItem>();
                }
                m_emergencySignalReqQueue.Enqueue(item);
            }

            /// <summary>
            /// The oldest request waiting, or null when none waits.
            /// </summary>
            public EmergencySignalReqQueueItem DequeueEmergencySignalReq()
            {
                if (m_emergencySignalReqQueue == null || m_emergencySignalReqQueue.Count == 0)
                {
                    return null;
                }
                return m_emergencySignalReqQueue.Dequeue();
            }
        }
    }
}
