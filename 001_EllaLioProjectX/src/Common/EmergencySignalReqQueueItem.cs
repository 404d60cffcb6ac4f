using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A request for an emergency signal waiting in the signal data container's queue.
    /// </summary>
    [Serializable]
    public class EmergencySignalReqQueueItem
    {
    }
}
