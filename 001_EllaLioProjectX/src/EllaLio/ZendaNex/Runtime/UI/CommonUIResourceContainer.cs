/*
 * Maps UI type keys to Unity assets set in the inspector, and returns the first asset whose key
 * matches, cast to the requested type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.UI
{
    public class CommonUIResourceContainer : MonoBehaviour
    {
        [System.Serializable]
        public enum CommonUIType
        {
            Invalid = 0,

            StatrGate,
            SpaceStateion,
            Planet,
            Star,
            Frigate,
            Destroyer,
            Cruiser,
            BattleCruiser,
            BattleShip,
        }

        [System.Serializable]
        public class AssetCacheItem
        {
            public CommonUIType UIType;
            public Object Asset;
        }

        public List<AssetCacheItem> AssetList = new List<AssetCacheItem>();

        /// <summary>
        /// Linear search, so with duplicate keys the earliest entry wins. Returns null when no
        /// entry matches, and also when the asset is not a T, because `as` gives null on a failed
        /// cast.
        /// </summary>
        public T GetAsset<T>(CommonUIType type) where T : Object
        {
            foreach (var item in AssetList)
            {
                if(type == item.UIType)
                {
                    return item.Asset as T;
                }
            }

            return null;
        }
    }
}
