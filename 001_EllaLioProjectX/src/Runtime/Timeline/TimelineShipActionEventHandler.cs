using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.Timeline
{
    /// <summary>
    /// Sits on a cutscene stage; the timeline's ship action markers call OnShipAction, which
    /// passes the action on to the listeners.
    /// </summary>
    public class TimelineShipActionEventHandler : MonoBehaviour
    {
        public event Action<TimelineShipActionInfo> EventOnTimelineShipActionInfo;

        public void OnShipAction(TimelineShipActionInfo actionInfo)
        {
            if (actionInfo == null)
            {
                return;
            }
            if (EventOnTimelineShipActionInfo != null)
            {
                EventOnTimelineShipActionInfo(actionInfo);
            }
        }
    }
}
