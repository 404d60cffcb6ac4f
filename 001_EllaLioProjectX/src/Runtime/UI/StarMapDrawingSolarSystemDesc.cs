using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Inspector-set drawing and camera settings of the solar system star map's 3D scene: the
    /// orbit lines, the sun's size, the default camera and the limits of the player's camera
    /// moves. It holds values only and has no behaviour.
    /// </summary>
    public class StarMapDrawingSolarSystemDesc : MonoBehaviour
    {
        public Color m_lineColor;
        public float m_lineWidth;
        /// <summary>
        /// Orbit line segments per unit of drawing radius; also the least count of any orbit.
        /// </summary>
        public int m_lineSegmentCountForUnit;
        public float m_sunScale;
        public float m_defaultCameraOffset;
        public float m_defaultCameraPlatformRotateAngleForAxisX;
        public float m_defaultCameraPlatformRotateAngleForAxisY;
        public float m_cameraOffsetMin;
        public float m_cameraOffsetMax;
        public float m_verticalRotationAngleMin;
        public float m_verticalRotationAngleMax;
        public float m_scaleSpeedParam;
        public float m_verticalRotationSpeedParam;
        public float m_horizontalRotationSpeedParam;
        /// <summary>
        /// Seconds the camera takes to turn to a focused celestial body or building.
        /// </summary>
        public float m_focusTargetCameraAnimationDuration;
    }
}
