// Stand-in for the Unity engine: PlayableDirector, which plays a PlayableAsset (a timeline) on the
// player loop. Each frame it moves its time on, starts and pauses the clips it enters and leaves,
// gives them and their track mixers ProcessFrame with the track's bound object, and at the end stops
// (or holds, or loops) as its wrap mode says. It keeps the bindings and exposed references.
using System;
using System.Collections.Generic;
using UnityEngine.Timeline;

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        static readonly List<PlayableDirector> s_playing = new List<PlayableDirector>();

        readonly Dictionary<Object, Object> m_bindings = new Dictionary<Object, Object>();
        readonly Dictionary<PropertyName, Object> m_references = new Dictionary<PropertyName, Object>();

        sealed class TrackRun
        {
            internal TrackAsset Track;
            internal Playable Mixer;
            internal TimelineClip[] Clips;
        }

        [NonSerialized] readonly List<TrackRun> m_runs = new List<TrackRun>();
        [NonSerialized] Playable m_root;
        [NonSerialized] PlayableGraph m_graph;

        public PlayableAsset playableAsset { get; set; }
        public PlayableGraph playableGraph { get { return m_graph; } }
        public double time { get; set; }
        [field: NonSerialized] public PlayState state { get; private set; } = PlayState.Paused;
        public DirectorWrapMode extrapolationMode { get; set; } = DirectorWrapMode.None;
        public bool playOnAwake { get; set; } = true;
        public double duration { get { return playableAsset == null ? 0 : Math.Min(playableAsset.duration, 1e9); } }

        public event Action<PlayableDirector> played;
        public event Action<PlayableDirector> paused;
        public event Action<PlayableDirector> stopped;

        public void SetGenericBinding(Object key, Object value)
        {
            if (key == null) return;
            m_bindings[key] = value;
        }

        public Object GetGenericBinding(Object key) { return key != null && m_bindings.TryGetValue(key, out var v) ? v : null; }

        public void SetReferenceValue(PropertyName id, Object value) { m_references[id] = value; }

        public Object GetReferenceValue(PropertyName id, out bool idValid)
        {
            idValid = m_references.TryGetValue(id, out var v);
            return v;
        }

        public void ClearReferenceValue(PropertyName id) { m_references.Remove(id); }

        void BuildGraph()
        {
            m_graph = PlayableGraph.Create(this);
            m_runs.Clear();
            m_root = Playable.Null;
            if (playableAsset is TimelineAsset timeline)
            {
                foreach (var track in timeline.GetOutputTracks())
                {
                    if (track.muted) continue;
                    var clips = new List<TimelineClip>(track.GetClips()).ToArray();
                    var mixer = track.CreateTrackMixer(m_graph, gameObject, clips.Length);
                    for (int i = 0; i < clips.Length; i++)
                    {
                        var asset = clips[i].asset as PlayableAsset;
                        var p = asset == null ? Playable.Create(m_graph) : asset.CreatePlayable(m_graph, gameObject);
                        p.SetDuration(clips[i].duration);
                        mixer.ConnectInput(i, p, 0, 0f);
                    }
                    m_runs.Add(new TrackRun { Track = track, Mixer = mixer, Clips = clips });
                }
            }
            else if (playableAsset != null)
            {
                m_root = playableAsset.CreatePlayable(m_graph, gameObject);
            }
            foreach (var node in m_graph.Nodes) node.Behaviour?.OnGraphStart(new Playable(node));
        }

        public void Play()
        {
            if (state == PlayState.Playing) return;
            if (!m_graph.IsValid()) BuildGraph();
            state = PlayState.Playing;
            if (!s_playing.Contains(this)) s_playing.Add(this);
            played?.Invoke(this);
            if (m_root.IsValid()) SetPlaying(m_root.m_node, true, new FrameData { weight = 1f });
        }

        public void Pause()
        {
            if (state != PlayState.Playing) return;
            state = PlayState.Paused;
            s_playing.Remove(this);
            PauseAll();
            paused?.Invoke(this);
        }

        public void Stop()
        {
            bool wasRunning = m_graph.IsValid();
            state = PlayState.Paused;
            s_playing.Remove(this);
            if (wasRunning)
            {
                PauseAll();
                foreach (var node in m_graph.Nodes) node.Behaviour?.OnGraphStop(new Playable(node));
                foreach (var node in m_graph.Nodes) node.Behaviour?.OnPlayableDestroy(new Playable(node));
            }
            m_graph = new PlayableGraph();
            m_runs.Clear();
            m_root = Playable.Null;
            time = 0;
            if (wasRunning) stopped?.Invoke(this);
        }

        void PauseAll()
        {
            foreach (var node in m_graph.Nodes) SetPlaying(node, false, new FrameData());
        }

        static void SetPlaying(PlayableNode node, bool playing, FrameData info)
        {
            if (node == null || node.Playing == playing) return;
            node.Playing = playing;
            if (playing) node.Behaviour?.OnBehaviourPlay(new Playable(node), info);
            else node.Behaviour?.OnBehaviourPause(new Playable(node), info);
        }

        /// <summary>Moves the time on by dt and processes the frame at the new time.</summary>
        void Advance(float dt)
        {
            time += dt;
            double end = duration;
            bool finished = time >= end;
            if (finished)
            {
                if (extrapolationMode == DirectorWrapMode.Loop && end > 0) time %= end;
                else time = end;
            }
            Evaluate(dt);
            if (finished && extrapolationMode == DirectorWrapMode.None) Stop();
        }

        public void Evaluate() { if (m_graph.IsValid()) Evaluate(0f); }

        void Evaluate(float dt)
        {
            foreach (var run in m_runs)
            {
                var binding = GetGenericBinding(run.Track);
                var mixerInfo = new FrameData { deltaTime = dt, weight = 1f };
                for (int i = 0; i < run.Clips.Length; i++)
                {
                    var clip = run.Clips[i];
                    var input = run.Mixer.GetInput(i);
                    double local = time - clip.start;
                    // Clip time here is the director time minus the clip start, clamped to the
                    // clip's length, and each clip gets weight 1 inside its span and 0 outside it.
                    // Unity's timeline also scales clip time by the clip's timeScale and offsets
                    // it by clipIn, and it gives overlapping or eased clips fractional weights
                    // while they blend; none of that happens in this stub.
                    bool inside = local >= 0 && (local < clip.duration || (local <= clip.duration && time >= duration));
                    run.Mixer.SetInputWeight(i, inside ? 1f : 0f);
                    if (!input.IsValid()) continue;
                    input.SetTime(Math.Max(0, Math.Min(local, clip.duration)));
                    var info = new FrameData { deltaTime = dt, weight = inside ? 1f : 0f };
                    SetPlaying(input.m_node, inside, info);
                    if (!inside || input.m_node.Behaviour == null) continue;
                    input.m_node.Behaviour.PrepareFrame(input, info);
                    input.m_node.Behaviour.ProcessFrame(input, info, binding);
                }
                if (run.Mixer.IsValid())
                {
                    run.Mixer.SetTime(time);
                    SetPlaying(run.Mixer.m_node, true, mixerInfo);
                    run.Mixer.m_node.Behaviour?.PrepareFrame(run.Mixer, mixerInfo);
                    run.Mixer.m_node.Behaviour?.ProcessFrame(run.Mixer, mixerInfo, binding);
                }
            }
            if (m_root.IsValid())
            {
                m_root.SetTime(time);
                var info = new FrameData { deltaTime = dt, weight = 1f };
                m_root.m_node.Behaviour?.PrepareFrame(m_root, info);
                m_root.m_node.Behaviour?.ProcessFrame(m_root, info, null);
            }
        }

        internal override void DestroyComponent()
        {
            if (m_graph.IsValid()) Stop();
            base.DestroyComponent();
        }

        /// <summary>Called by the player loop once a frame: every playing, active director moves on.</summary>
        internal static void UpdateAll()
        {
            foreach (var d in s_playing.ToArray())
            {
                if (d.m_destroyed) { s_playing.Remove(d); continue; }
                if (d.isActiveAndEnabled && d.state == PlayState.Playing) d.Advance(Time.deltaTime);
            }
        }
    }
}
