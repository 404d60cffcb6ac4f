using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a ship model: the parent of the points its drones gather at, the speed its
    /// drones leave with, and the radius enemy drones circle it at.
    /// </summary>
    public class PrefabShipDroneInfoDesc : MonoBehaviour
    {
        public Transform DroneRallyPointRoot;
        public float DroneLaunchSpeed = 10.0f;
        public float DroneAroundRadius = 5.0f;
    }
}
