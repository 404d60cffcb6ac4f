using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a star gate model: the camera path of a teleport through it.
    /// </summary>
    public class PrefabStarGateDesc : MonoBehaviour
    {
        public GameObject m_teleportCameraFadeInPosStart;
        public GameObject m_teleportCameraFadeInPosEnd;
        public float m_teleportCameraLookAtStarGateTime;
        public float m_teleportCameraAccMoveTime;
    }
}
