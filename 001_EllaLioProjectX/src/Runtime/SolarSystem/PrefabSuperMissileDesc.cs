using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a super missile: the shape of its flight curve to the target.
    /// </summary>
    public class PrefabSuperMissileDesc : MonoBehaviour
    {
        public float HitPosDistanceToTarget;
        public float PreHitPosDistanceToTarget;
        public float MiddlePointMinDistance;
        public float MiddlePointSeparateToTarget = 0.5f;
        public float MiddlePointDistanceMulit = 1f;
    }
}
