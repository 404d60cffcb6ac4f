using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a ship model: its built-in normal weapon mounts, their turning limits and launch
    /// points.
    /// </summary>
    public class PrefabNormalWeaponDesc : MonoBehaviour
    {
        [Serializable]
        public class RealSlotDesc
        {
            public GameObject WeaponRootBone;
            public GameObject RotationRoot;
            public GameObject PitchRoot;
            public float RotationMinDegree;
            public float RotationMaxDegree;
            public float PitchMinDegree;
            public float PitchMaxDegree;
            public List<GameObject> LaunchPointList = new List<GameObject>();
        }

        public List<RealSlotDesc> RealSlotList = new List<RealSlotDesc>();
    }
}
