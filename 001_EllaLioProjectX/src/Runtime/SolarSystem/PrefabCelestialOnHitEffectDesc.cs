using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a planet model: the line drawn when the planet is hit, where it starts, its width
    /// in meters and its segment count.
    /// </summary>
    public class PrefabCelestialOnHitEffectDesc : MonoBehaviour
    {
        public LineRenderer m_onHitEffectLine;
        public Transform m_onHitEffctStartPoint;
        public float m_onHitEffectWidth = 1f;
        public int m_lineSegmentCount = 2;
    }
}
