using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Inspector-set switch between the solar system and the starfield star maps: the camera
    /// pulls back from (or in to) the solar system over m_cameraOffsetTime along
    /// m_curveForCameraOffset while the screen fades. Times are in seconds. It holds values only
    /// and has no behaviour.
    /// </summary>
    public class StarMapForSolarSystemToStarfieldFadeInOutDesc : MonoBehaviour
    {
        public float m_cameraOffsetForEnterStarfield;
        public float m_cameraOffsetForEnterFromStarfield;
        public float m_cameraOffsetTime;
        public AnimationCurve m_curveForCameraOffset = new AnimationCurve();
        public float m_fadeOutDelayTime;
        public float m_fadeInTimeLength;
        public float m_fadeOutTimeLength;
    }
}
