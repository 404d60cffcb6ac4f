using System;
using System.Collections.Generic;
using UnityEngine;

using Object = UnityEngine.Object;

namespace EllaLio.ZendaNex.Runtime.Prefab
{
    /// <summary>
    /// A list of named assets that a prefab carries with it (item templates, effects, icons), so
    /// its controllers can reach them by name without loading.
    /// </summary>
    public class PrefabResourceContainerBase : MonoBehaviour
    {
        [Serializable]
        public class AssetCacheItem
        {
            public string Name;
            public Object Asset;
        }

        public List<AssetCacheItem> AssetList = new List<AssetCacheItem>();

        /// <summary>
        /// The first entry with the name wins; null when no entry has it or its asset is not a T.
        /// </summary>
        public T GetAsset<T>(string name) where T : Object
        {
            var item = AssetList.Find((i) => i != null && i.Name == name);
            if (item == null)
            {
                return null;
            }
            return item.Asset as T;
        }
    }
}
