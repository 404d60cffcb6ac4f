using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a weapon model: its turning roots, their limits and its launch points.
    /// </summary>
    public class PrefabWeaponDesc : MonoBehaviour
    {
        public GameObject RotationRoot;
        public GameObject PitchRoot;
        public float RotationMinDegree;
        public float RotationMaxDegree;
        public float PitchMinDegree;
        public float PitchMaxDegree;
        public List<GameObject> LaunchPointList = new List<GameObject>();
    }
}
