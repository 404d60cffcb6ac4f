// Stand-in for the Unity engine: timelines (the Timeline package). A TimelineAsset holds tracks, a
// track holds clips over time ranges (both serialized, as the engine keeps them); the
// PlayableDirector turns each track into a mixer playable with one input per clip and plays them
// frame by frame.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    /// <summary>
    /// Each CreateClip re-sorts a track's clips by start. A track's duration is its latest clip
    /// end, and the timeline's is the longest track. Each track has one output, whose binding type
    /// comes from the last TrackBindingType attribute found.
    /// </summary>
    [Flags]
    public enum ClipCaps
    {
        None = 0,
        Looping = 1,
        Extrapolation = 2,
        ClipIn = 4,
        SpeedMultiplier = 8,
        Blending = 16,
        All = 31
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    public interface IPropertyCollector
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public Color color { get; }
        public TrackColorAttribute(float r, float g, float b) { color = new Color(r, g, b); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public readonly Type inspectedType;
        public TrackClipTypeAttribute(Type clipClass) { inspectedType = clipClass; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackBindingTypeAttribute : Attribute
    {
        public readonly Type type;
        public TrackBindingTypeAttribute(Type type) { this.type = type; }
    }

    public class TimelineClip
    {
        public Object asset { get; set; }
        public double start { get; set; }
        public double duration { get; set; }
        public double end { get { return start + duration; } }
        public string displayName { get; set; }
    }

    [Serializable]
    public abstract class TrackAsset : PlayableAsset
    {
        [SerializeField] List<TimelineClip> m_clips = new List<TimelineClip>();

        public bool muted { get; set; }

        public IEnumerable<TimelineClip> GetClips() { return m_clips.ToArray(); }

        /// <summary>Adds a clip playing asset from start for duration seconds.</summary>
        public TimelineClip CreateClip(PlayableAsset asset, double start, double duration)
        {
            var clip = new TimelineClip { asset = asset, start = start, duration = duration, displayName = asset == null ? "" : asset.name };
            m_clips.Add(clip);
            m_clips.Sort((a, b) => a.start.CompareTo(b.start));
            return clip;
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) { return Playable.Create(graph, inputCount); }

        public virtual void GatherProperties(PlayableDirector director, IPropertyCollector driver) { }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) { return Playable.Create(graph); }

        public override double duration
        {
            get
            {
                double end = 0;
                foreach (var c in m_clips) end = Math.Max(end, c.end);
                return end;
            }
        }

        public override IEnumerable<PlayableBinding> outputs
        {
            get
            {
                Type target = null;
                foreach (TrackBindingTypeAttribute a in GetType().GetCustomAttributes(typeof(TrackBindingTypeAttribute), true)) target = a.type;
                return new[] { new PlayableBinding { streamName = name, sourceObject = this, outputTargetType = target } };
            }
        }
    }

    [Serializable]
    public class TimelineAsset : PlayableAsset
    {
        [SerializeField] List<TrackAsset> m_tracks = new List<TrackAsset>();

        public T CreateTrack<T>(string name) where T : TrackAsset, new()
        {
            var t = CreateInstance<T>();
            t.name = name;
            m_tracks.Add(t);
            return t;
        }

        public IEnumerable<TrackAsset> GetOutputTracks() { return m_tracks.ToArray(); }

        public int outputTrackCount { get { return m_tracks.Count; } }

        public override double duration
        {
            get
            {
                double end = 0;
                foreach (var t in m_tracks) end = Math.Max(end, t.duration);
                return end;
            }
        }

        public override IEnumerable<PlayableBinding> outputs
        {
            get
            {
                var res = new List<PlayableBinding>();
                foreach (var t in m_tracks) res.AddRange(t.outputs);
                return res;
            }
        }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) { return Playable.Create(graph); }
    }

    [Serializable]
    public class ControlPlayableAsset : PlayableAsset
    {
        public ExposedReference<GameObject> sourceGameObject;

        /// <summary>
        /// This returns a bare playable, so nothing here activates the source GameObject, unlike
        /// Unity's ControlPlayableAsset, which drives the object's active state over the clip.
        /// </summary>
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) { return Playable.Create(graph); }
    }

    [Serializable]
    [TrackClipType(typeof(ControlPlayableAsset))]
    public class ControlTrack : TrackAsset
    {
    }
}
