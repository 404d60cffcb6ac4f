using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a drone: how fast it circles and bobs around its owner, in degrees a second.
    /// </summary>
    public class PrefabDroneAroundTrajectoryDesc : MonoBehaviour
    {
        public float m_aroundDegreeSpeed;
        public float m_upDownDregreeSpeed;
    }
}
