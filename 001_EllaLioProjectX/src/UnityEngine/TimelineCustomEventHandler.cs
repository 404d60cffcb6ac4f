/*
 * Base receiver for track events; the default OnCustomEvent ignores every message.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace UnityEngine
{
    public class TimelineCustomEventHandler : MonoBehaviour
    {
        public virtual void OnCustomEvent(string message)
        {

        }
    }
}
