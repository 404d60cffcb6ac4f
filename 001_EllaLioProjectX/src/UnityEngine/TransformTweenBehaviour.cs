/*
 * Holds settings for one tween clip. When the graph starts, it derives the reciprocal of the clip
 * duration, picks the easing curve for the chosen type and snapshots the pose of the start
 * transform. Nothing here moves a transform.
 */
using EllaLio.ZendaNex.Runtime;
using UnityEngine.Playables;

namespace UnityEngine
{
    [System.Serializable]
    public class TransformTweenBehaviour : PlayableBehaviour
    {
        public Transform m_startLocation;
        public Transform m_endLocation;

        public TweenType m_tweenType;

        public float m_customStartingSpeed;
        public float m_customEndingSpeed;

        public bool m_tweenPosition = true;
        public bool m_tweenRotation = true;
        public bool m_tweenScale = true;
        /// <summary>
        /// For example, a 2-second clip gives 0.5, so a clip-local time multiplied by it gives a
        /// fraction from 0 to 1.
        /// </summary>
        public float m_inverseDuration;
        /// <summary>
        /// Position and rotation are world values, but scale is local; all three keep their
        /// defaults when no start location is bound.
        /// </summary>
        public Vector3 m_startingPosition;
        public Quaternion m_startingRotation;
        public Vector3 m_startingScale;

        public AnimationCurve m_currentCurve;


        readonly AnimationCurve m_linearCurve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);

        /// <summary>
        /// Slope is about 1.57 (90 degrees in radians) at the start and 0 at the end, so progress
        /// is fast early and slow late.
        /// </summary>
        readonly AnimationCurve m_decelerationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, -90.0f * Mathf.Deg2Rad, 90.0f * Mathf.Deg2Rad), new Keyframe(1.0f, 1.0f, 0.0f, 0.0f));

        readonly AnimationCurve m_harmonicCurve = AnimationCurve.EaseInOut(0.0f, 0.0f, 1.0f, 1.0f);
        AnimationCurve m_customCurve;

        const float KRightAngleInRads = (Mathf.PI * 0.5f);

        public enum TweenType { Linear, Deceleration, Harmonic, Custom }

        public override void OnGraphStart(Playable playable)
        {
            double duration = playable.GetDuration();
            // A zero duration throws, because the reciprocal below would be infinite.
            if (Mathf.Approximately((float) duration, 0.0f)) {
                throw new UnityException("A TransformTween cannot have a duration of zero.");
            }
            m_inverseDuration = 1.0f / (float) duration;

            // Speeds are scaled by pi/2, so a speed of 1 gives a slope of about 1.57, the same as
            // the deceleration start, and a speed of 0 gives a flat tangent.
            m_customCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, -m_customStartingSpeed * KRightAngleInRads, m_customStartingSpeed * KRightAngleInRads), new Keyframe(1.0f, 1.0f, m_customEndingSpeed * KRightAngleInRads, m_customEndingSpeed * KRightAngleInRads));

            switch (m_tweenType) {
                case TweenType.Linear:        m_currentCurve = m_linearCurve;       break;
                case TweenType.Deceleration:  m_currentCurve = m_decelerationCurve; break;
                case TweenType.Harmonic:      m_currentCurve = m_harmonicCurve;     break;
                case TweenType.Custom:        m_currentCurve = m_customCurve;       break;
            }

            // Unity's implicit bool test also treats a destroyed Transform as absent.
            if (m_startLocation) {
                m_startingPosition = m_startLocation.position;
                m_startingRotation = m_startLocation.rotation;
                m_startingScale = m_startLocation.localScale;
            }
        }
    }
}
