using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits above a traced object: how its first child wobbles around its path (speed, radius,
    /// randomness, plane, and whether it is offset from the path).
    /// </summary>
    public class LocalRandomMoveDesc : MonoBehaviour
    {
        public float RandomMoveSpeed;
        public float RandomMoveRadius;
        public float RandomRange;
        public bool IsDeviation;
        public RandomMoveCoordinates RandomMoveCoordinate;
    }
}
