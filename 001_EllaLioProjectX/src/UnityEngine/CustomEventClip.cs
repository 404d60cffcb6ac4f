/*
 * Defines a Timeline clip that carries a list of event strings and a start time, plus the
 * behaviour each clip instance runs with. CreatePlayable clones the template and fills it with the
 * clip's events and its StartTime, which the owning track sets beforehand. The mixer then compares
 * that time with the playhead and uses EventTriggered to send each clip's events once per graph
 * run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace UnityEngine
{
    [Serializable]
    public class CustomEventBehaviour : PlayableBehaviour
    {
        public List<string> m_events = new List<string>();

        public bool EventTriggered { get; set; }

        /// <summary>
        /// 播放开始时间
        /// </summary>
        public double StartTime { get; set; }

        public override void OnGraphStart(Playable playable)
        {
            base.OnGraphStart(playable);
            // Reset so the events fire again after the graph restarts.
            EventTriggered = false;
        }
    }

    [Serializable]
    public class CustomEventClip : PlayableAsset, ITimelineClipAsset
    {
        [HideInInspector]
        public CustomEventBehaviour m_template = new CustomEventBehaviour();
        public List<string> m_events = new List<string>();

        public ClipCaps clipCaps
        {
            get { return ClipCaps.None; }
        }

        /// <summary>
        /// 播放开始时间
        /// </summary>
        public double StartTime { get; set; }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var playable = ScriptPlayable<CustomEventBehaviour>.Create(graph, m_template);
            var behaviour = playable.GetBehaviour();
            behaviour.m_events.Clear();
            behaviour.m_events.AddRange(m_events);
            // Holds the timeline start only if CustomEventTrack.CreateTrackMixer already copied it
            // into this asset. Otherwise it stays 0.
            behaviour.StartTime = StartTime;
            return playable;
        }
    }
}
