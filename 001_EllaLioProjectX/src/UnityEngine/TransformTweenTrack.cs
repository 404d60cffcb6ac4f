/*
 * Timeline track that holds TransformTweenClip clips and binds to a Transform. It mixes its clips
 * through a TransformTweenMixerBehaviour playable with one input per clip, and leaves property
 * gathering to the base class.
 */
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace UnityEngine
{
    [TrackColor(0.855f, 0.8623f, 0.87f)]
    [TrackClipType(typeof(TransformTweenClip))]
    [TrackBindingType(typeof(Transform))]
    public class TransformTweenTrack : TrackAsset
    {
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return ScriptPlayable<TransformTweenMixerBehaviour>.Create(graph, inputCount);
        }

        public override void GatherProperties(PlayableDirector director, IPropertyCollector driver)
        {
            base.GatherProperties(director, driver);
        }
    }
}
