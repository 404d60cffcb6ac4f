/*
 * Clip asset that creates a playable from a copy of m_template. It fills the copy's start and end
 * transforms from exposed references resolved through the graph, overwriting whatever the template
 * held.
 */
using EllaLio.ZendaNex.Runtime;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace UnityEngine
{
    [System.Serializable]
    public class TransformTweenClip : PlayableAsset, ITimelineClipAsset
    {
        public TransformTweenBehaviour m_template = new TransformTweenBehaviour();

        /// <summary>
        /// TimelineAutoBindGenerator can set this through a path such as "track:0:m_startLocation",
        /// which writes the director's reference for it.
        /// </summary>
        [TimelineAutoBind("")]
        public ExposedReference<Transform> m_startLocation;

        [TimelineAutoBind("")]
        public ExposedReference<Transform> m_endLocation;

        public ClipCaps clipCaps {
            get { return ClipCaps.Blending; }
        }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var playable = ScriptPlayable<TransformTweenBehaviour>.Create(graph, m_template);
            var clone    = playable.GetBehaviour();
            clone.m_startLocation = m_startLocation.Resolve(graph.GetResolver());
            clone.m_endLocation   = m_endLocation.Resolve(graph.GetResolver());
            return playable;
        }
    }
}
