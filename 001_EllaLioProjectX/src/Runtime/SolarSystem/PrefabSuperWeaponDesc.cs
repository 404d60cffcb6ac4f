using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a ship model: the mount points of its super weapon and their launch points.
    /// </summary>
    public class PrefabSuperWeaponDesc : MonoBehaviour
    {
        [Serializable]
        public class RealSlotDesc
        {
            public GameObject realSlotPoint;
            public List<GameObject> LaunchPointList = new List<GameObject>();
        }

        public List<RealSlotDesc> RealSlotList = new List<RealSlotDesc>();
    }
}
