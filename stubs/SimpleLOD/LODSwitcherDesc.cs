// Stand-in for SimpleLOD: how a LODSwitcher picks its level. The separate sizes split the levels
// (distances that grow with the level, or on-screen sizes in pixels that shrink with it); past
// m_deactivateAtDistance the object has no level to show.
using UnityEngine;

namespace SimpleLOD
{
    public class LODSwitcherDesc : MonoBehaviour
    {
        public enum LODSwitchMode
        {
            Distance,
            CameraDistance,
            ScreenSize,
        }

        public LODSwitchMode m_lodSwitchMode = LODSwitchMode.Distance;
        public float[] m_lodSeparateSizes = new float[0];
        public float m_deactivateAtDistance;
    }
}
