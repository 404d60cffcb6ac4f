using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a ship model: the explosions played at random delays when it dies, and when the
    /// model is hidden.
    /// </summary>
    public class PrefabShipExplosionEffectDesc : MonoBehaviour
    {
        public List<GameObject> DelayPlayEffectAssetList = new List<GameObject>();
        public float MinDelayTime;
        public float MaxDelayTime;
        public float HideShipModelTime;
    }
}
