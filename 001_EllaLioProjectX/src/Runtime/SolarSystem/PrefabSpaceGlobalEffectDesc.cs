using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a space effect: its model for each LOD level.
    /// </summary>
    public class PrefabSpaceGlobalEffectDesc : MonoBehaviour
    {
        public List<GameObject> EffectLODAssetList = new List<GameObject>();

        /// <summary>
        /// Null for a level without a model.
        /// </summary>
        public GameObject GetEffectLODAsset(int LODLevel)
        {
            if (EffectLODAssetList == null || LODLevel < 0 || LODLevel >= EffectLODAssetList.Count)
            {
                return null;
            }
            return EffectLODAssetList[LODLevel];
        }
    }
}
