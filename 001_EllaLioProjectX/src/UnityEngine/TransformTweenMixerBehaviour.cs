using UnityEngine.Playables;

namespace UnityEngine
{
    /// <summary>
    /// The mixer of a TransformTweenTrack: moves the bound Transform along each playing clip's
    /// tween, from the clip's start pose towards its end location, and blends overlapping clips by
    /// their weights. Where the clips' weights add up to less than 1, the rest is the pose the
    /// Transform had when the track first played.
    /// </summary>
    public class TransformTweenMixerBehaviour : PlayableBehaviour
    {
        private bool m_defaultPoseCaptured;
        private Vector3 m_defaultPosition;
        private Quaternion m_defaultRotation;
        private Vector3 m_defaultScale;

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            Transform trackBinding = playerData as Transform;
            if (trackBinding == null)
                return;

            if (!m_defaultPoseCaptured)
            {
                m_defaultPosition = trackBinding.position;
                m_defaultRotation = trackBinding.rotation;
                m_defaultScale = trackBinding.localScale;
                m_defaultPoseCaptured = true;
            }

            Vector3 blendedPosition = Vector3.zero;
            Quaternion blendedRotation = Quaternion.identity;
            Vector3 blendedScale = Vector3.zero;
            float positionTotalWeight = 0f;
            float rotationTotalWeight = 0f;
            float scaleTotalWeight = 0f;

            int inputCount = playable.GetInputCount();
            for (int i = 0; i < inputCount; i++)
            {
                float inputWeight = playable.GetInputWeight(i);
                if (inputWeight <= 0f)
                    continue;

                Playable inputPlayable = playable.GetInput(i);
                TransformTweenBehaviour input = ((ScriptPlayable<TransformTweenBehaviour>)inputPlayable).GetBehaviour();
                if (input == null || input.m_endLocation == null)
                    continue;

                // Elapsed time times the inverse duration is the 0-1 fraction of the clip; the
                // clip's curve turns it into how far along the tween the Transform is.
                float normalisedTime = (float)(inputPlayable.GetTime() * input.m_inverseDuration);
                float tweenProgress = input.m_currentCurve != null ? input.m_currentCurve.Evaluate(normalisedTime) : normalisedTime;

                if (input.m_tweenPosition)
                {
                    positionTotalWeight += inputWeight;
                    blendedPosition += Vector3.Lerp(input.m_startingPosition, input.m_endLocation.position, tweenProgress) * inputWeight;
                }

                if (input.m_tweenRotation)
                {
                    // A running weighted average: each clip pulls the blend towards its rotation
                    // by its share of the weight seen so far.
                    rotationTotalWeight += inputWeight;
                    Quaternion desiredRotation = Quaternion.Lerp(input.m_startingRotation, input.m_endLocation.rotation, tweenProgress);
                    blendedRotation = Quaternion.Slerp(blendedRotation, desiredRotation, inputWeight / rotationTotalWeight);
                }

                if (input.m_tweenScale)
                {
                    scaleTotalWeight += inputWeight;
                    blendedScale += Vector3.Lerp(input.m_startingScale, input.m_endLocation.localScale, tweenProgress) * inputWeight;
                }
            }

            if (positionTotalWeight > 0f)
                trackBinding.position = blendedPosition + m_defaultPosition * Mathf.Max(0f, 1f - positionTotalWeight);
            if (rotationTotalWeight > 0f)
                trackBinding.rotation = Quaternion.Slerp(m_defaultRotation, blendedRotation, rotationTotalWeight);
            if (scaleTotalWeight > 0f)
                trackBinding.localScale = blendedScale + m_defaultScale * Mathf.Max(0f, 1f - scaleTotalWeight);
        }
    }
}
