/*
 * Plays named audio cues on a CRIAudioSourceHelperImpl from a Timeline track. When the track
 * builds its mixer, it reads the director's binding for the track output and writes that object
 * into each clip's exposed m_audioPlayer reference. Each clip then copies its cue list into a
 * cloned behaviour and resolves that reference through the graph resolver, so the reference must
 * already hold the player at that point. The behaviour starts each listed cue when its clip begins
 * playing and stops all sound on the player when it pauses. It does nothing when no player was
 * resolved.
 */
using EllaLio.ZendaNex.Runtime;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace UnityEngine
{
    /// <summary>
    ///  播放语音的信息
    /// </summary>
    [System.Serializable]
    public class CriCueInfo4Timeline
    {
        /// <summary>
        ///  cueName
        /// </summary>
        [Obsolete("废弃，使用m_cueInfos"), Header("废弃，使用m_cueInfos")]
        public string m_cueName;
        /// <summary>
        ///  是否循环
        /// </summary>
        public bool m_isLoop;
        /// <summary>
        ///  options
        /// </summary>
        public PlaySoundOption m_option;
    }

    [Serializable]
    public class Cri4TimelineBehaviour : PlayableBehaviour
    {
        /// <summary>
        ///  这个废弃，请使用m_cueInfos
        /// </summary>
        [Obsolete("废弃，使用m_cueInfos"), Header("废弃，使用m_cueInfos")]
        public List<string> m_cueNames = new List<string>();

        /// <summary>
        ///  cue数据
        /// </summary>
        public List<CriCueInfo4Timeline> m_cueInfos = new List<CriCueInfo4Timeline>();

        /// <summary>
        /// Assigned in Cri4TimelineClip.CreatePlayable from the resolved exposed reference. It is
        /// null when the director stores nothing under that name, and then play and pause return
        /// early.
        /// </summary>
        public CRIAudioSourceHelperImpl AudioPlayer { get; set; }

        public bool EventTriggered { get; set; }

        /// <summary>
        /// 播放开始时间
        /// </summary>
        public double StartTime { get; set; }

        public override void OnGraphStart(Playable playable)
        {
            base.OnGraphStart(playable);
            // Cleared on every graph start, so a replayed graph begins with the flag down.
            EventTriggered = false;
        }
        public override void OnBehaviourPause(Playable playable, FrameData info)
        {
            if (AudioPlayer == null)
                return;
            // Pause also fires when the playhead leaves the clip or the graph stops. It stops
            // every sound on the player, including sounds this clip did not start.
            AudioPlayer.StopAll();
        }

        public override void OnBehaviourPlay(Playable playable, FrameData info)
        {
            if (AudioPlayer == null)
                return;

            // One play call per entry, in list order, passing each entry's option and loop flag.
            // An empty list plays nothing.
            foreach (var cueInfo in m_cueInfos)
            {
                AudioPlayer.PlaySoundByName(cueInfo.m_cueName, cueInfo.m_option, cueInfo.m_isLoop);
            }

            return;
        }
    }

    [Serializable]
    public class Cri4TimelineClip : PlayableAsset, ITimelineClipAsset
    {
        /// <summary>
        /// The track writes its bound player under this reference's exposed name, and
        /// CreatePlayable reads it back from there.
        /// </summary>
        public ExposedReference<CRIAudioSourceHelperImpl> m_audioPlayer;
        /// <summary>
        /// Template handed to ScriptPlayable.Create, which clones it per playable. The clone's cue
        /// list is replaced in CreatePlayable, so the template's own list is not what plays.
        /// </summary>
        [HideInInspector]
        public Cri4TimelineBehaviour m_template = new Cri4TimelineBehaviour();


        /// <summary>
        ///  cueName列表
        /// </summary>
        [Obsolete("废弃，请使用m_cueInfos"), Header("废弃，请使用m_cueInfos")]
        public List<string> m_cueNames = new List<string>();

        /// <summary>
        ///  cue数据
        /// </summary>
        public List<CriCueInfo4Timeline> m_cueInfos = new List<CriCueInfo4Timeline>();


        /// <summary>
        /// None means these clips declare no blending, looping, extrapolation or speed support.
        /// </summary>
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
            var playable = ScriptPlayable<Cri4TimelineBehaviour>.Create(graph, m_template);
            var behaviour = playable.GetBehaviour();
            // Clearing first stops entries carried over from the template from doubling up. The
            // list then receives the same CriCueInfo4Timeline objects as the asset.
            behaviour.m_cueInfos.Clear();
            behaviour.m_cueInfos.AddRange(m_cueInfos);
            // Returns whatever the director holds under the exposed name, as stored by
            // Cri4TimelineTrack.CreateTrackMixer.
            behaviour.AudioPlayer = m_audioPlayer.Resolve(graph.GetResolver());
            return playable;
        }
    }

    public class Cri4TimelineMixerBehaviour : PlayableBehaviour
    {
        protected CRIAudioSourceHelperImpl m_audioSource;
    }

    [TrackClipType(typeof(Cri4TimelineClip))]
    [TrackBindingType(typeof(CRIAudioSourceHelperImpl))]
    [TrackColor(0.5808823f, 0.5808823f, 0.5808823f)]
    public class Cri4TimelineTrack : TrackAsset
    {
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            var director = go.GetComponent<PlayableDirector>();
            CRIAudioSourceHelperImpl playerData = null;
            // Each iteration overwrites playerData, so with several outputs the last binding is
            // used. With no outputs it stays null.
            foreach (var output in outputs)
            {
                playerData = director.GetGenericBinding(output.sourceObject) as CRIAudioSourceHelperImpl;
            }

            // Every clip receives the same player, each under its own exposed name.
            foreach (var item in GetClips())
            {
                var cri4TimelineEventClip = item.asset as Cri4TimelineClip;
                director.SetReferenceValue(cri4TimelineEventClip.m_audioPlayer.exposedName, playerData);
            }
            // The mixer only takes the input count; playback is driven by the clip behaviours.
            var playable = ScriptPlayable<Cri4TimelineMixerBehaviour>.Create(graph, inputCount);
            return playable;
        }
    }


}
