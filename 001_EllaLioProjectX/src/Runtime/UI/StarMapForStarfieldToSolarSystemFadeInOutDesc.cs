using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Inspector-set switch from the starfield star map into a solar system: the map moves to the
    /// system and zooms to m_targetCameraScaleValue along its curves, each after its delay and
    /// only when the move or zoom is large enough, while the screen fades. Times are in seconds.
    /// It holds values only and has no behaviour.
    /// </summary>
    public class StarMapForStarfieldToSolarSystemFadeInOutDesc : MonoBehaviour
    {
        public float m_targetCameraScaleValue;
        public float m_distanceMinForCameraMoveActive;
        public float m_delayTimeForCameraMove;
        public float m_timeLengthForCameraMove;
        public AnimationCurve m_curveForCameraMove = new AnimationCurve();
        public float m_deltaScaleMinForCameraScaleActive;
        public float m_delayTimeForCameraScale;
        public float m_timeLengthForCameraScale;
        public AnimationCurve m_curveForCameraScale = new AnimationCurve();
        public float m_delayTimeForFadeOut;
        public float m_fadeInTimeLength;
        public float m_fadeOutTimeLength;
    }
}
