using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a ship model: the parent of the points its drones gather at.
    /// </summary>
    public class PrefabShipDroneInfoDesc : MonoBehaviour
    {
        public Transform DroneRallyPointRoot;
    }
}
