/*
 * Delivers the event strings of each CustomEventClip to a TimelineCustomEventHandler bound to the
 * track. Before building the mixer, the track writes each clip's timeline start into its asset.
 * Each frame the mixer checks every input and fires a clip's events once, when the mixer time
 * first passes that start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace UnityEngine
{
    public class CustomEventMixerBehaviour : PlayableBehaviour
    {
        private TimelineCustomEventHandler m_eventHandler;

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            // The handler is read from the track binding each frame. An unbound or differently
            // typed binding skips the frame entirely.
            m_eventHandler = playerData as TimelineCustomEventHandler;
            if (m_eventHandler == null)
                return;

            int inputCount = playable.GetInputCount();

            for (int i = 0; i < inputCount; i++)
            {
                ScriptPlayable<CustomEventBehaviour> inputPlayable = (ScriptPlayable<CustomEventBehaviour>)playable.GetInput(i);


                CustomEventBehaviour input = inputPlayable.GetBehaviour();

                // The comparison is strict: a clip starting at 1.0 fires on the first frame past
                // it, for example at 1.016, not at exactly 1.0. Scrubbing back does not refire the
                // events until the flag is reset at graph start.
                if (!input.EventTriggered && playable.GetTime() > input.StartTime)
                {
                    input.EventTriggered = true;

                    SendMessage(input.m_events);
                }
            }
        }

        protected void SendMessage(List<string> events)
        {
            foreach (var ev in events)
            {
                m_eventHandler.OnCustomEvent(ev);
            }
        }
    }

    [TrackBindingType(typeof(TimelineCustomEventHandler))]
    [TrackColor(0.5808823f, 0.5808823f, 0.5808823f)]
    [TrackClipType(typeof(CustomEventClip))]
    public class CustomEventTrack : TrackAsset
    {
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            foreach (var item in GetClips())
            {
                var customEventClip = item.asset as CustomEventClip;
                if (customEventClip)
                {
                    // item.start is the clip's start in timeline seconds. Assets of other types
                    // are skipped.
                    customEventClip.StartTime = item.start;
                }
            }
            var playable = ScriptPlayable<CustomEventMixerBehaviour>.Create(graph, inputCount);
            return playable;
        }
    }
}
