using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a drone formation: the slot of each drone and the formation's speed curve.
    /// </summary>
    public class PrefabDroneFormationDesc : MonoBehaviour
    {
        public List<GameObject> m_droneSlotList = new List<GameObject>();
        public AnimationCurve m_velocityCurve;
    }
}
